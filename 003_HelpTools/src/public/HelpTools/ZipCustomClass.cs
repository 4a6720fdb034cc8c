/*
 * Builds and extracts zip archives on disk with SharpZipLib. ZipClass compresses one file into an
 * archive beside it, or all the files of a directory into one archive. UnZipClass extracts
 * archives into a directory and drops any folder paths stored in entry names. The methods keep no
 * state between calls.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;

namespace BudgetCenter.HelpTools
{
	#region --压缩类--
	public class ZipClass
	{
		/// <summary>
		/// Uses the defaults of compression level 5 and 1000-byte read blocks.
		/// </summary>
		public string ZipFile(string FileToZip,string Extention)
		{
			return ZipFile(FileToZip,5,1000,Extention);
		}

		public string ZipFile(string FileToZip, int CompressionLevel, int BlockSize,string Extention)
		{
			//如果文件没有找到，则报错
			if (!System.IO.File.Exists(FileToZip))
			{
				throw new System.IO.FileNotFoundException("The specified file " + FileToZip + " could not be found. Zipping aborderd");
			}
			FileInfo file = new FileInfo(FileToZip);
			string filename = file.Name;

			// The archive is named from the file name up to its first dot plus Extention exactly
			// as given, in the same directory: report.v2.txt with ".zip" becomes report.zip.
			// Extention must include its own dot, and an existing file of that name is
			// overwritten.
			int i = filename.IndexOf('.');
			string zipfilename;
			if(i == -1)
				zipfilename = Path.Combine(file.DirectoryName, file.Name + Extention);
			else
				zipfilename = Path.Combine(file.DirectoryName, file.Name.Substring(0,i) + Extention);

			System.IO.FileStream StreamToZip = new System.IO.FileStream(FileToZip, System.IO.FileMode.Open, System.IO.FileAccess.Read);
			System.IO.FileStream ZipFile = System.IO.File.Create(zipfilename);
			ZipOutputStream ZipStream = new ZipOutputStream(ZipFile);
			ZipEntry ZipEntry = new ZipEntry(filename);
			ZipStream.PutNextEntry(ZipEntry);
			ZipStream.SetLevel(CompressionLevel);
			byte[] buffer = new byte[BlockSize];
			int sizeRead = StreamToZip.Read(buffer, 0, buffer.Length);
			ZipStream.Write(buffer, 0, sizeRead);
			try 
			{
				// The first block is read before the loop, and sizeRead then accumulates total
				// bytes until it reaches the file length.
				while (sizeRead < StreamToZip.Length) 
				{
					int sizeStatus = StreamToZip.Read(buffer, 0, buffer.Length);
					ZipStream.Write(buffer, 0, sizeStatus);
					sizeRead += sizeStatus;
				}
			}
			catch (Exception ex1) 
			{
				throw ex1;
			}
			ZipStream.Finish();
			ZipStream.Close();
			StreamToZip.Close();

			return zipfilename;
		}

		/// <summary>
		/// args[0] is a directory whose top-level files are all stored in the archive at args[1];
		/// each file is read whole into memory.
		/// </summary>
		public void ZipFileMain(string[] args)
		{
			string[] filenames = Directory.GetFiles(args[0]);
			Crc32 crc = new Crc32();
			ZipOutputStream s = new ZipOutputStream(File.Create(args[1]));
			s.SetLevel(6);	// 压缩质量和压缩速度的平衡点
			foreach(string file in filenames) 
			{
				//打开要压缩的文件
				FileStream fs = File.OpenRead(file);
				byte[] buffer = new byte[fs.Length];
				fs.Read(buffer, 0, buffer.Length);
				// The entry name is the path exactly as Directory.GetFiles returns it, so it
				// includes the directory part given in args[0].
				ZipEntry entry = new ZipEntry(file);
				entry.DateTime = DateTime.Now;
				entry.Size = fs.Length;
				fs.Close();
				// Size and CRC are set on the entry before PutNextEntry, both computed from the
				// buffer that is then written.
				crc.Reset();
				crc.Update(buffer);
				entry.Crc  = crc.Value;
				s.PutNextEntry(entry);
				s.Write(buffer, 0, buffer.Length);
			}
			s.Finish();
			s.Close();
		}

	}
	#endregion

	#region --解压类--
	public class UnZipClass
	{

		/// <summary>
		/// args[0] is the archive; only the directory part of args[1] is used as the target, and it
		/// is created if needed.
		/// </summary>
		public void UnZip(string[] args) 
		{
			ZipInputStream s = new ZipInputStream(File.OpenRead(args[0]));
			try
			{
				ZipEntry theEntry;
				while ((theEntry = s.GetNextEntry()) != null) 
				{
					string directoryName = Path.GetDirectoryName(args[1]);
					// GetFileName drops folder paths from entry names, so same-named files in
					// different folders overwrite each other. Directory entries give an empty name
					// and are skipped.
					string fileName      = Path.GetFileName(theEntry.Name);
					//生成解压目录
					Directory.CreateDirectory(directoryName);
					if(fileName != String.Empty)
					{
						//解压文件到指定的目录
						FileStream streamWriter = File.Create(Path.Combine(directoryName, fileName));
						try
						{
							int size = 2048;
							byte[] data = new byte[2048];
							while (true) 
							{
								size = s.Read(data, 0, data.Length);
								if (size > 0)
								{
									streamWriter.Write(data, 0, size);
								}
								else 
								{
									break;
								}
							}
						}
						finally
						{
							streamWriter.Close();
						}
					}
				}
			}
			finally
			{
				s.Close();
			}
		}

		/// <summary>
		/// Extracts next to the archive and returns the path of the last file written. The check
		/// compares the lower-cased extension with extention unchanged, so extention must be lower
		/// case and include its dot, as in ".zip".
		/// </summary>
		public string UnZipFile(string zipfilename,string extention)
		{
			string outfilename = "";
			FileInfo info = new FileInfo(zipfilename);
			if(info.Extension.ToLower() != extention)
				throw new System.IO.InvalidDataException("文件类型不正确");
			ZipInputStream s = new ZipInputStream(File.OpenRead(zipfilename));
			try
			{
				ZipEntry theEntry;
				while ((theEntry = s.GetNextEntry()) != null) 
				{
					string directoryName = info.DirectoryName;
					string fileName      = Path.GetFileName(theEntry.Name);
					if(fileName != String.Empty)
					{
						outfilename = Path.Combine(directoryName, fileName);
						//解压文件到指定的目录
						FileStream streamWriter = File.Create(outfilename );
						try
						{
							int size = 2048;
							byte[] data = new byte[2048];
							while (true) 
							{
								size = s.Read(data, 0, data.Length);
								if (size > 0)
								{
									streamWriter.Write(data, 0, size);
								}
								else 
								{
									break;
								}
							}
						}
						finally
						{
							streamWriter.Close();
						}
					}
				}
			}
			finally
			{
				s.Close();
			}

			return outfilename;
		}

	}
	#endregion
}
