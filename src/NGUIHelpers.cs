// The NGUI helpers are the UI helpers under another name.
public class NGUIHelpers : UIHelpers
{
}
