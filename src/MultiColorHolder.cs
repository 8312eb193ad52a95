/*
 * Component that holds a serialized list of named colors and looks colors up by exact key. A null,
 * empty or unknown key reports false along with white, while the default-taking variant returns
 * its own fallback color instead.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Marked serializable so the list of pairs can be edited and saved on the component.
/// </summary>
[Serializable]
public class StringColorPair
{
	public string ColorKey = string.Empty;
	public Color ColorValue = Color.black;

    public StringColorPair()
    {
        this.ColorKey = string.Empty;
        this.ColorValue = Color.black;
    }
}

[AddComponentMenu("SYRATOR/Helpers/Multi Color Holder")]
public class MultiColorHolder : CoreMonoBehaviour 
{
	private const bool CASE_SENSITIVE = true;
	
	public List<StringColorPair> StoredColors = new List<StringColorPair>();

    public bool GetColorForKey(string colorKey, out Color colorValue)
    {
		bool returnBool = false;

		if(!string.IsNullOrEmpty(colorKey))
		{
			//First try to see if there's already a stored key value pair for thise
			StringColorPair pair = StoredColors.Find(
				delegate(StringColorPair testpair)
				{
					// The comparison is ordinal and case-sensitive; with duplicate keys, Find
					// returns the first pair in list order.
					return (testpair.ColorKey == colorKey);
				});
			
			if(pair != null)
			{
				colorValue = pair.ColorValue ;
				returnBool = true;           
			}
			else
			{
				colorValue = Color.white;
				returnBool = false;
			}
        }

        else
        {
            colorValue = Color.white;
            returnBool = false;
        }

		return returnBool;
	}
	
	/// <summary>
	/// Returns defaultColor on any miss, never the white that GetColorForKey outputs on failure.
	/// </summary>
	public Color GetColorForKeyOrUseDefault(string colorKey, Color defaultColor)
	{
		Color colorValue;
		if(!GetColorForKey(colorKey, out colorValue))
		{
			colorValue = defaultColor;
		}
		
		return colorValue;
	}

	
	public void TestStoredColorsForProblems()
	{
		List<string> strlist = new List<string>();
		
		for(int ix=0; ix < StoredColors.Count; ix++)
		{
			var pair = StoredColors[ix];
			if(pair != null)
			{
				
				if(string.IsNullOrEmpty(pair.ColorKey))
				{
					
				}
				
				if(pair.ColorKey != null)
				{
					var stringvalue = strlist.Find(
						delegate(string s)
						{
							return s == pair.ColorKey;		
						});
                    
					if(stringvalue != null)
					{
                        
					}
					
					strlist.Add(pair.ColorKey);
				}
			}
			else
			{
			}
		}
	}
}
