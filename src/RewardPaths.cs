/// <summary>
/// Maps reward-path IDs to their unlock costs. IsValidRewardPathID accepts only the five IDs 1
/// through 5, so anything else, including InvalidID -1, is invalid. GetRewardPathCost checks
/// validity first and then returns the matching cost constant: for example, 3 yields 300 and 4
/// yields 1500. An unknown ID returns InvalidID, -1, so callers must treat a negative cost as no
/// path. A new path needs its ID added to both switches, or its cost comes back as -1.
/// </summary>
public class RewardPaths
{
    public const int InvalidID = -1;
    public const int MainFrame1 = 1;
    public const int MainFrame1Cost = 200;
    public const int MainFrame2Node3 = 2;
    public const int MainFrame2Node3Cost = 300;
    public const int MainFrame2Node8 = 3;
    public const int MainFrame2Node8Cost = 300;
	public const int MainFrame3Node4 = 4;
	public const int MainFrame3Node4Cost = 1500;
	public const int MainFrame3Node9 = 5;
	public const int MainFrame3Node9Cost = 1500;
	

    public static bool IsValidRewardPathID(int rewardPathID)
    {
        bool isValid = false;

        switch(rewardPathID)
        {
            case MainFrame1: // fallthrough intentional
            case MainFrame2Node3: 
            case MainFrame2Node8:
			case MainFrame3Node4:
			case MainFrame3Node9:
                isValid = true;
                break;

            default:
                isValid = false;
                break;
        }
        return isValid;
    }

    public static int GetRewardPathCost(int rewardPathID)
    {
        int cost = InvalidID;

        if (IsValidRewardPathID(rewardPathID))
        {
            switch (rewardPathID)
            {
                case MainFrame1:
                    cost = MainFrame1Cost;
                    break;
                case MainFrame2Node3:
                    cost = MainFrame2Node3Cost;
                    break;
                case MainFrame2Node8:
                    cost = MainFrame2Node8Cost;
                    break;
				case MainFrame3Node4:
					cost = MainFrame3Node4Cost;
					break;
				case MainFrame3Node9:
					cost = MainFrame3Node9Cost;
					break;
					
                default:
                    cost = InvalidID;
                    break;
            }
        }

        return cost;
    }

}
