/*
 * Holds strings set in the Inspector, each an ID with one entry per language index, and serves
 * them through static lookups. Initialize copies them into an ID map that rejects empty IDs and
 * takes the index from Property.LanguageIndex; GetString needs Initialize to have run first.
 */
using UnityEngine;

public class GameString : EL_Singleton<GameString>
{
	[System.Serializable]
	public class String : EL_IDMapValue<string>
	{
		public string	ID;
		public string[]	Strings;


		public string GetID()
		{

			return ID;
		}
	}


	static private String[]	sStrings	= null;


	public float[]		characterSpacings;
	public float[]		lineSpacings;
	public String[]		Strings;


	private static EL_IDMap<string, String>	sStringMap;


	static private int					sIndex = 0;


	public static void SetIndex(int iIndex)
	{

		sIndex	= iIndex;
	}


	public static int GetIndex()
	{

		return sIndex;
	}


	public static string GetString(string iID)
	{

		if (!sStringMap.ContainsKey(iID))
		{

			return null;
		}


		String	lString	= sStringMap[iID];


		// Also returns null when the ID has no entry for the current index.
		if (sIndex >= lString.Strings.Length)
		{

			return null;
		}


		return lString.Strings[sIndex];
	}


	protected override void Initialize()
	{

		sStrings		= Strings;
        

		sStringMap		= new EL_IDMap<string, String>(sStrings, string.Empty);

		
        sIndex			= Property.LanguageIndex;


		enabled			= false;
	}

	public void Awake()
	{

		Initialize();
	}
}
