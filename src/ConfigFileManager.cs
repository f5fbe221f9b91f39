/*
 * Guards the game's local files against editing: AddMd5File records the MD5 of a file the game has
 * just written (in <file>.md5), and IsMd5Match tells whether the file is still as the game left it.
 */
using System;
using System.IO;
using System.Security.Cryptography;

public class ConfigFileManager
{
	static ConfigFileManager instance_;

	public static ConfigFileManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new ConfigFileManager();
		return instance_;
	}

	public void AddMd5File(string path)
	{
		File.WriteAllText(path + ".md5", GetMd5(path));
	}

	public bool IsMd5Match(string path)
	{
		return File.Exists(path) && File.Exists(path + ".md5") && File.ReadAllText(path + ".md5") == GetMd5(path);
	}

	static string GetMd5(string path)
	{
		return Convert.ToHexString(MD5.HashData(File.ReadAllBytes(path)));
	}
}
