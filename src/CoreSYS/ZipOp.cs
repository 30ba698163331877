using System;
using System.IO;
using System.IO.Compression;

namespace CoreSYS
{
	/// <summary>
	/// 压缩与解压，成功返回 ""，失败返回错误信息。
	/// </summary>
	public static class ZipOp
	{
		public static string ZipFiles(string zipFile, string[] files)
		{
			try
			{
				File.Delete(zipFile);
				using (ZipArchive zip = ZipFile.Open(zipFile, ZipArchiveMode.Create))
				{
					foreach (string file in files)
					{
						zip.CreateEntryFromFile(file, Path.GetFileName(file));
					}
				}
				return "";
			}
			catch (Exception e)
			{
				return e.Message;
			}
		}

		public static string UnZipFile(string zipFile, string directory, string password)
		{
			try
			{
				using (ZipArchive zip = ZipFile.OpenRead(zipFile))
				{
					foreach (ZipArchiveEntry entry in zip.Entries)
					{
						string path = Path.GetFullPath(Path.Combine(directory, entry.FullName));
						string root = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
						if (!path.StartsWith(root, StringComparison.OrdinalIgnoreCase))
						{
							throw new IOException("Entry path is outside the target directory: " + entry.FullName);
						}
						Directory.CreateDirectory(Path.GetDirectoryName(path));
						if (entry.Name != "")
						{
							entry.ExtractToFile(path, true);
						}
					}
				}
				return "";
			}
			catch (Exception e)
			{
				return e.Message;
			}
		}
	}
}
