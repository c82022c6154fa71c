// Stand-in for the iOS picture plugin (AirPrint, mail and photo album): each call writes the texture's
// PNG into a folder for that purpose in Application.persistentDataPath and prints what it did.
using System;
using System.IO;
using UnityEngine;

public static class GALDARIX_TargetPictureIOSFunctions
{
	public static void AirPrintImage (Texture2D texture) { Console.WriteLine("[iOS] AirPrint " + Write(texture, "AirPrint", "Target Image")); }
	public static void EMailImage (Texture2D texture, string address) { Console.WriteLine("[iOS] e-mail to " + address + " with " + Write(texture, "Mail", "Target Image")); }
	public static void SavePhoto (Texture2D texture, string name) { Console.WriteLine("[iOS] saved photo " + Write(texture, "Photos", name)); }

	static string Write (Texture2D texture, string folder, string name)
	{
		string dir = Path.Combine(Application.persistentDataPath, folder);
		Directory.CreateDirectory(dir);
		string path = Path.Combine(dir, name + ".png");
		File.WriteAllBytes(path, texture.EncodeToPNG());
		return path;
	}
}
