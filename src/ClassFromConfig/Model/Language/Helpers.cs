/*
 * Text helpers for generated code: splitting a string on Environment.NewLine, writing each piece
 * as its own line, and wrapping long lines to a maximum length.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TelvoNia.ClassFromConfig.Model.Language
{
	public static class Helpers
	{
		public static string[] SplitLines(string s)
		{
			return s.Split( new string[] {Environment.NewLine }, StringSplitOptions.None );
		}

		public static void WriteMultiline(string s, StringWriter sw)
		{
			string[] ss = SplitLines(s);
			foreach(string str in ss)
			{
				sw.WriteLine(str);
			}
		}

		public static string[] WrapLines(string s, int maxLength)
		{
			List<string> lines = new List<string>(
				s.Split( new string[] {Environment.NewLine }, StringSplitOptions.None ) );

			if(maxLength > 0)
			{
				const string breakStr = " !&*)}]-=+_.,:;";

				// Each line longer than maxLength is replaced by pieces. The cut point is searched
				// backward from index maxLength for a break character, falling back to maxLength
				// if none is found above index 0. Both sides of the cut are trimmed. For example,
				// "alpha beta gamma" with maxLength 10 finds a space at 10, giving "alpha beta"
				// and "gamma". A maxLength of zero or less returns the lines unsplit.
				for(int i=0; i < lines.Count; i++)
				{
					if(lines[i].Length > maxLength)
					{
						string restString = lines[i];
						lines.RemoveAt(i);

						while(restString.Length>0)
						{
							if(restString.Length > maxLength)
							{
								int breakStrIndex = maxLength;
								while( breakStrIndex > 0 && breakStr.IndexOf(restString[breakStrIndex]) < 0 )
									breakStrIndex--;
								if(breakStrIndex == 0)
									breakStrIndex = maxLength;

								lines.Insert(i, restString.Substring(0, breakStrIndex).Trim() );
								restString = restString.Remove(0, breakStrIndex).Trim();
								i++;
							}
							else if( restString.Length > 0 )
							{
								lines.Insert(i, restString);
								i++;
								restString = string.Empty;
							}
						}
						// After the pieces are inserted, i points at the next original line; this
						// cancels the loop's increment so that line is checked too.
						i--;
					}
				}
			}

			return lines.ToArray();
		}
	}
}
