/*
 * Fetches an FTP directory listing and reduces it to a sorted list of file names. GetFtpDir sends
 * a LIST request and reads the whole reply as UTF-8 text. It then walks the lines: short lines
 * and, if asked, zero-size entries are dropped, each line is cut to its name, and duplicates and
 * names failing the filters are removed. Any exception returns null instead of a list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;


namespace Seldarel.AlnoNex
{
	public class Class_FTP
	{
		//----------------------------------------------------------------------------------

		public static List<string> GetFtpDir(string ftpUrl, string FtpUser, string FtpPassword, string StartFilter, string EndFilter, byte FixLength, bool debugOutput = true, bool zeroFileLength = true)
		{
			Global.Debug("FTP get directory: " + ftpUrl);

			FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftpUrl);
			try
			{
				// Caching is off, so each call asks the server again instead of reusing an earlier
				// listing.
				request.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
				request.Method = "LIST";
				request.UsePassive = true;
				request.Timeout = 30000;
				request.KeepAlive = false;
				request.Credentials = new NetworkCredential(FtpUser, FtpPassword);
				FtpWebResponse response = (FtpWebResponse)request.GetResponse();
				Application.DoEvents();
				Stream responseStream = response.GetResponseStream();
				long totalSize = response.ContentLength;

				int sizeOfByteArray = 2048;
				int bytesToBeRead;
				byte[] readStream = new byte[sizeOfByteArray];
				string text_ = "";

				bytesToBeRead = responseStream.Read(readStream, 0, sizeOfByteArray);
				while (bytesToBeRead > 0)
				{
					text_ += Encoding.UTF8.GetString(readStream, 0, bytesToBeRead);
					bytesToBeRead = responseStream.Read(readStream, 0, sizeOfByteArray);
				}
				text_ = text_.Replace("\0", "");

				responseStream.Close();
				response.Close();
				request.Abort();

				if (System.Environment.CommandLine.ToUpper().Contains("-FTPDIR"))
				{
					Global.Debug(text_);
				}

				List<string> resultList = new List<string>(text_.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries));

				for (int i = 0; i < resultList.Count; i++)
				{
					string[] entry = resultList[i].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries); // Filter -> File <1 KiB == z.b. -rw-r--r--   1 root     root            0 Nov 25 15:50 30074812.PQM.gz
					// With fewer than five fields there is no size column at entry[4], so the line
					// is dropped. Stepping i back keeps the following line, now at index i, from
					// being skipped.
					if (entry.Length < 5)
					{
						resultList.RemoveAt(i);
						--i;
					}
					else 
					{
						if (!zeroFileLength)
						{
							// When zeroFileLength is false, a size that is 0 or is not a uint
							// removes the entry. In the sample line the fifth field is 0, so that
							// file is dropped.
							if (!uint.TryParse(entry[4], out uint size) || size == 0)
							{
								resultList.RemoveAt(i);
								--i;
								continue;
							}
						}
						// Only the text after the last single space is kept as the name, e.g.
						// 30074812.PQM.gz from the sample.
						resultList[i] = resultList[i].Split(' ')[resultList[i].Split(' ').Length - 1];
						for (int j = 0; j < i; j++)
						{
							if (resultList[j] == resultList[i])
							{
								resultList.RemoveAt(i);
								--i;
								break;
							}
						}
						// An empty StartFilter or EndFilter, or a FixLength of 0, turns that check
						// off. The prefix and suffix tests ignore case.
						if ((EndFilter != "" && !resultList[i].EndsWith(EndFilter, StringComparison.InvariantCultureIgnoreCase))
							|| (StartFilter != "" && !resultList[i].StartsWith(StartFilter, StringComparison.InvariantCultureIgnoreCase))
							|| (FixLength != 0 && resultList[i].Length != FixLength)
						)
						{
							resultList.RemoveAt(i);
							--i;
						}
					}
				}

				resultList.Sort();

				return resultList;
			}
			catch (Exception e)
			{
				if (debugOutput)
					Global.Debug(e);
				request.Abort();
				return null;
			}
		}
	}
}
