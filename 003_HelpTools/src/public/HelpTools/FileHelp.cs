/*
 * Converts file contents and memory streams to and from Base64 strings, optionally wrapping the
 * bytes first in a single-entry zip archive built with SharpZipLib. FileContentToString and
 * StreamContentToString produce the string, and StringToFile and StringToMemoryStream reverse it.
 * A round trip only works when both sides pass the same zip flag, and for unzipped files the
 * reported filesize must be passed back in. Each chunked copy loop raises CalculateMsgArrived on
 * its first pass and every EVENTREQ-th pass after it, reporting progress in whole kilobytes. The
 * instance holds only the subscriber list, so one object can serve several conversions in turn.
 */
using System;
using System.IO;

namespace BudgetCenter.HelpTools
{
	/// <summary>
	/// Signature for progress messages: sender is the FileHelp instance raising it, and msg is a
	/// ready-made text ending in a kilobyte count.
	/// </summary>
	public delegate void CalculateMsgDelegate(object sender, string msg);

	public class FileHelp
	{
		/// <summary>
		/// Chunk size in bytes (10240) for the read/write loops, and also the cap StringToFile uses
		/// when reading decoded data.
		/// </summary>
		const int BLOCKSIZE = 1024 * 10;
		const int ZIPLEVEL = 6;
		/// <summary>
		/// Progress throttle: the loops count down from this value and raise the event only when
		/// the counter equals it, so it fires on passes 1, 6, 11 and so on.
		/// </summary>
		const int EVENTREQ = 5;


		/// <summary>
		/// Backing delegate for CalculateMsgArrived; the explicit add and remove accessors only
		/// combine into it and remove from it.
		/// </summary>
		private CalculateMsgDelegate calculateMsg;

		public event CalculateMsgDelegate CalculateMsgArrived
		{
			add
			{
				calculateMsg += value;
			}
			remove
			{
				calculateMsg -= value;
			}
		}
		/// <summary>
		/// Invokes subscribers only when at least one is attached. Every caller wraps this call in
		/// an empty catch, so a handler that throws does not stop a conversion.
		/// </summary>
		private void OnCalculateMsgArrived(string msg)
		{
			if(calculateMsg != null)
			{
				calculateMsg(this,msg);
			}
		}

		/// <summary>
		/// Plain variant; its result must be decoded with the non-zipped StringToFile or
		/// StringToMemoryStream.
		/// </summary>
		public string FileContentToString(string filename,out long filesize)
		{
			return FileContentToString(filename,out filesize,false);
		}

		public string FileContentToString(string filename,out long filesize,bool iszip)
		{
			if(!iszip)
			{
				// The whole file is held in memory before encoding, so peak use is about the file
				// size plus the Base64 text, which is 4/3 as large.
				MemoryStream memStream = new MemoryStream();
				FileStream fileStream = new FileStream(filename,FileMode.Open,FileAccess.Read);

				BinaryWriter binWriter = new BinaryWriter(memStream);
				BinaryReader binReader = new BinaryReader(fileStream);

				byte[] buffer = binReader.ReadBytes(BLOCKSIZE);
				// filesize counts the bytes actually read, which is the value StringToFile needs
				// to write the same bytes back; an empty file leaves it at 0.
				filesize = 0;
				int count = EVENTREQ;
				while(buffer.Length > 0)
				{
					filesize += buffer.Length;
					binWriter.Write(buffer);//将缓冲区中的内容写入新流供转换用

					// The next block is read before the progress check, so the message reports
					// bytes already written rather than the block just read.
					buffer = binReader.ReadBytes(BLOCKSIZE);

					//事件控制
					if(count == EVENTREQ)
					{
						try
						{
							// Kilobytes are truncated: 25600 bytes written reports 25.
							long completedStep = (long)(filesize / 1024.0);
							OnCalculateMsgArrived("已经完成转换:" + completedStep.ToString() + "KB");
						}
						catch
						{}
					}
					count --;
					if(count == 0)
						count = EVENTREQ;
				}
				buffer = memStream.ToArray();
				string s = Convert.ToBase64String(buffer);
			
				fileStream.Close();
				memStream.Close();
				return s;
			}
			else
			{
				FileStream fileStream = new FileStream(filename,FileMode.Open,FileAccess.Read);
				// In the zipped branch filesize is the original, uncompressed length, not the
				// length of the archive that gets encoded.
				filesize = fileStream.Length;
				FileInfo file = new FileInfo(filename);
				string filenameParam = file.Name;

				MemoryStream memStreamReader = new MemoryStream();
				ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipOut = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(memStreamReader);
				// The single entry is named after the file alone, without its directory.
				ICSharpCode.SharpZipLib.Zip.ZipEntry entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(filenameParam);
				zipOut.PutNextEntry(entry);
				zipOut.SetLevel(ZIPLEVEL);
				
				byte[] buffer = new byte[BLOCKSIZE];
				// The first block is read and written before the loop, and the loop then runs
				// until the running total reaches the file's length.
				long sizeStatus = fileStream.Read(buffer, 0, buffer.Length);
				zipOut.Write(buffer, 0, (int)sizeStatus);
				try 
				{
					int count = EVENTREQ;
					while (sizeStatus < fileStream.Length) 
					{
						int sizeRead = fileStream.Read(buffer, 0, buffer.Length);
						zipOut.Write(buffer, 0, sizeRead);
						sizeStatus += sizeRead;
						//事件处理
						if(count == EVENTREQ)
						{
							try
							{
								long completedStep = (long)(sizeStatus / 1024.0);
								OnCalculateMsgArrived("已经完成压缩转换:" + completedStep.ToString() + "KB");
							}
							catch
							{}
						}
						count --;
						if(count == 0)
							count = EVENTREQ;
					}
				}
				catch(Exception ex)
				{
					// A failure while compressing is rethrown as a plain Exception that keeps only
					// the original message, so callers cannot catch it by its original type.
					throw new Exception("压缩文件的过程中出错:" + ex.Message);
				}

				// Finish writes the archive's closing records, so reading the memory stream before
				// it would give an incomplete archive. ToArray still works on a MemoryStream after
				// it is closed.
				zipOut.Finish();
				zipOut.Close();
				fileStream.Close();
				buffer = memStreamReader.ToArray();
				string s = Convert.ToBase64String(buffer);

				memStreamReader.Close();

				return s;
			}
		}

		public void StringToFile(string filename,long filesize,string filecontent)
		{
			StringToFile(filename,filesize,filecontent,false);
		}

		/// <summary>
		/// Writes the bytes decoded from filecontent to filename; isziped must match the flag used
		/// when the string was made.
		/// </summary>
		public void StringToFile(string filename,long filesize,string filecontent,bool isziped)
		{
			if(!isziped)
			{
				MemoryStream memRead = new MemoryStream(Convert.FromBase64String(filecontent));
				BinaryReader binRead = new BinaryReader(memRead);
				// FileMode.Create overwrites any existing file of that name.
				FileStream fileStreamWriter = new FileStream(filename,FileMode.Create);
				BinaryWriter binWriter = new BinaryWriter(fileStreamWriter);
				byte[] buffer;
				// Each read is capped by what remains of filesize, so only the first filesize
				// decoded bytes are written. If the string decodes to fewer bytes, ReadBytes
				// returns short or empty blocks and the loop ends there.
				if(filesize < BLOCKSIZE)
					buffer = binRead.ReadBytes((int)filesize);
				else
					buffer = binRead.ReadBytes(BLOCKSIZE);
				long readsize = 0;
				int count = EVENTREQ;
				while(buffer.Length > 0)
				{
					readsize += buffer.Length;
					binWriter.Write(buffer);

					// With filesize 25000 the blocks are 10240, 10240 and 4520; skipcount then
					// reaches 0 and the loop breaks before reading again. A filesize of 0 reads an
					// empty block and leaves an empty file.
					int skipcount = (int)(filesize - readsize);
					if(skipcount < BLOCKSIZE)
					{
						if(skipcount == 0)
							break;
						buffer = binRead.ReadBytes(skipcount);
					}
					else
						buffer = binRead.ReadBytes(BLOCKSIZE);

					//事件控制
					if(count == EVENTREQ)
					{
						try
						{
							long completedStep = (long)(readsize / 1024.0);
							OnCalculateMsgArrived("已经完成转换:" + completedStep.ToString() + "KB");
						}
						catch
						{}
					}
					count --;
					if(count == 0)
						count = EVENTREQ;
				}
				memRead.Close();
				fileStreamWriter.Close();
			}
			else
			{
				// In the zipped branch filesize is not used, because the length comes from the
				// archive itself.
				MemoryStream memRead = new MemoryStream(Convert.FromBase64String(filecontent));
				ICSharpCode.SharpZipLib.Zip.ZipInputStream zipIn = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(memRead);
				ICSharpCode.SharpZipLib.Zip.ZipEntry entry;
				// Every entry is written to the same filename through File.Create, so with several
				// entries only the last one's data remains.
				while( (entry = zipIn.GetNextEntry())!= null)
				{
					FileStream fileStreamWriter = File.Create(filename);
					byte[] buffer = new byte[BLOCKSIZE];
					int size;
					long statussize = 0;
					int count = EVENTREQ;
					while(true)
					{
						size = zipIn.Read(buffer,0,buffer.Length );
						statussize += size;
						if(size > 0)
						{
							fileStreamWriter.Write(buffer,0,size);
						}
						else
							break;
						//事件处理
						if(count == EVENTREQ)
						{
							try
							{
								long completedStep = (long)(statussize / 1024.0);
								OnCalculateMsgArrived("已经完成解压缩转换:" + completedStep.ToString() + "KB");
							}
							catch
							{}
						}
						count --;
						if(count == 0)
							count = EVENTREQ;
					}
					fileStreamWriter.Close();
				}
				zipIn.Close();
				memRead.Close();
			}
		}

		public string StreamContentToString(MemoryStream read,bool iszip)
		{
			// Rewinding lets the zipped branch read from the start; ToArray in the plain branch
			// ignores Position. The zipped branch leaves the caller's stream open and positioned
			// at its end.
			read.Position = 0;
			if(!iszip)
			{
				byte[] buffer = read.ToArray();
				string s = Convert.ToBase64String(buffer);
				return s;
			}
			else
			{
				MemoryStream memStreamReader = new MemoryStream();
				ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipOut = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(memStreamReader);
				// The entry gets a fixed name because a stream has none; StringToMemoryStream does
				// not look at entry names.
				ICSharpCode.SharpZipLib.Zip.ZipEntry entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry("ms");
				zipOut.PutNextEntry(entry);
				zipOut.SetLevel(ZIPLEVEL);
				
				byte[] buffer = new byte[BLOCKSIZE];
				long sizeStatus = read.Read(buffer, 0, buffer.Length);
				zipOut.Write(buffer, 0, (int)sizeStatus);
				try 
				{
					int count = EVENTREQ;
					while (sizeStatus < read.Length) 
					{
						int sizeRead = read.Read(buffer, 0, buffer.Length);
						zipOut.Write(buffer, 0, sizeRead);
						sizeStatus += sizeRead;
						//事件处理
						if(count == EVENTREQ)
						{
							try
							{
								long completedStep = (long)(sizeStatus / 1024.0);
								OnCalculateMsgArrived("已经完成压缩转换:" + completedStep.ToString() + "KB");
							}
							catch
							{}
						}
						count --;
						if(count == 0)
							count = EVENTREQ;
					}
				}
				catch(Exception ex)
				{
					throw new Exception("压缩文件的过程中出错:" + ex.Message);
				}

				zipOut.Finish();
				zipOut.Close();
				buffer = memStreamReader.ToArray();
				string s = Convert.ToBase64String(buffer);

				memStreamReader.Close();
			
				return s;
			}
		}

		/// <summary>
		/// Reverses StreamContentToString or FileContentToString when given the same flag, and
		/// returns a stream positioned at 0 that the caller must close.
		/// </summary>
		public MemoryStream StringToMemoryStream(string stringcontent,bool isziped)
		{
			if(!isziped)
			{
				MemoryStream memRead = new MemoryStream(Convert.FromBase64String(stringcontent));
				memRead.Position = 0;
				return memRead;
			}
			else
			{
				MemoryStream memStream = new MemoryStream();
				MemoryStream memRead = new MemoryStream(Convert.FromBase64String(stringcontent));
				ICSharpCode.SharpZipLib.Zip.ZipInputStream zipIn = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(memRead);
				ICSharpCode.SharpZipLib.Zip.ZipEntry entry;
				while( (entry = zipIn.GetNextEntry())!= null)
				{
					// A fresh stream is made per entry, so the returned stream holds only the last
					// entry. An archive with no entries yields the empty stream created above.
					memStream = new MemoryStream();
					byte[] buffer = new byte[BLOCKSIZE];
					int size;
					long statussize = 0;
					int count = EVENTREQ;
					while(true)
					{
						size = zipIn.Read(buffer,0,buffer.Length );
						statussize += size;
						if(size > 0)
						{
							memStream.Write(buffer,0,size);
						}
						else
							break;
						//事件处理
						if(count == EVENTREQ)
						{
							try
							{
								long completedStep = (long)(statussize / 1024.0);
								OnCalculateMsgArrived("已经完成解压缩转换:" + completedStep.ToString() + "KB");
							}
							catch
							{}
						}
						count --;
						if(count == 0)
							count = EVENTREQ;
					}
				}
				zipIn.Close();
				memRead.Close();
				memStream.Position =0;
				return memStream;
			}
		}
	}
}
