/*
 * Maps three-letter ISO 639-2 bibliographic language codes to their terminology counterparts,
 * using a fixed table of twenty pairs. VerifyLanguage rewrites the caller's string in place.
 */
using System;
using System.Runtime.InteropServices;

namespace QuareTor.Library.ASBD_API
{
	/// <summary>Summary description for LanguageCode</summary>
	[ComVisible(false)]
	public class LanguageCode
	{
		static SlangLanguage[] LangCodeArray = 
			new SlangLanguage[]
			{
				new SlangLanguage( "baq", "eus" ),
				new SlangLanguage( "bur", "mya" ),
				new SlangLanguage( "chi", "zho" ),
				new SlangLanguage( "cze", "ces" ),
				new SlangLanguage( "dut", "nld" ),
				new SlangLanguage( "fre", "fra" ),
				new SlangLanguage( "geo", "kat" ),
				new SlangLanguage( "ger", "deu" ),
				new SlangLanguage( "gre", "ell" ),
				new SlangLanguage( "ice", "isl" ),
				new SlangLanguage( "mac", "mkd" ),
				new SlangLanguage( "mao", "mri" ),
				new SlangLanguage( "may", "msa" ),
				new SlangLanguage( "per", "fas" ),
				new SlangLanguage( "rum", "ron" ),
				new SlangLanguage( "scc", "srp" ),
				new SlangLanguage( "scr", "hrv" ),
				new SlangLanguage( "slo", "slk" ),
				new SlangLanguage( "tib", "bod" ),
				new SlangLanguage( "wel", "cym" )
			};
		/// <summary>
		/// The input is lowercased before comparing, so "GER" becomes "deu". A code that matches
		/// nothing is left unchanged, including its case; this covers a code that is already in
		/// terminology form. A null lan throws on ToLower.
		/// </summary>
		public static void VerifyLanguage( ref string lan )
		{
			foreach( SlangLanguage temp in LangCodeArray )
			{
				if( temp.slangeCode == lan.ToLower() )
				{
					// The replacement always comes from the table, so a matched code ends up in
					// lowercase whatever case the input had.
					lan = temp.officialCode;
					break;
				}
			}
		}

		public struct SlangLanguage
		{
			public string			slangeCode;
			public string			officialCode;
			public SlangLanguage( string  inSlangCode, string inOfficialCode )
			{
				slangeCode = inSlangCode;
				officialCode = inOfficialCode;
			}
		}
	}
}
