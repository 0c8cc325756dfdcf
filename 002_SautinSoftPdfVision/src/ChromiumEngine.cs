/*
 * Finds and installs a bundled Chromium build for the current operating system. GetCurrentPlatform
 * picks a Platform value, which names the versioned folder that IsExist checks and selects the
 * embedded zip that Unpack copies out of the assembly through Resources, extracts into the given
 * directory and then deletes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Reflection;

namespace SautinSoft.PdfVision
{
	/// <summary>
	/// Chromium engine adapter
	/// </summary>
	public static class ChromiumEngine
	{
		
        public static string Revision {get;} = "1115605";

		/// <summary>
		/// Check archives on exists
		/// </summary>
		/// <returns>Exists</returns>
		internal static bool IsExist(string chromiumDirectory)
		{
			Platform current = GetCurrentPlatform();
			// Enum values format as their names, so on 64-bit Windows this checks
			// chromiumDirectory/.local-chromium/Win64-1115605.
			string folderPath = Path.Combine(Path.Combine(chromiumDirectory, ".local-chromium"), $"{current}-{Revision}");
			return Directory.Exists(folderPath);
		}

		/// <summary>
		/// Platform.Unknown has no entry, so the lookup in Unpack throws, which is caught and
		/// turned into a false result.
		/// </summary>
		static readonly Dictionary<Platform, string> _zips = new Dictionary<Platform, string>
		{
			{ Platform.Linux, "chrome-linux.zip"},
			{ Platform.MacOS, "chrome-mac.zip"},
			{ Platform.Win32, "chrome-win32.zip"},
			{ Platform.Win64, "chrome-win.zip"}
		};
		
		/// <summary>
		/// Unpack archives
		/// <p>On error will return false</p>
		/// </summary>
		/// <returns>Success</returns>
		internal static bool Unpack(string chromiumDirectory)
		{
			Platform platform = GetCurrentPlatform();
			try 
			{
				string zipName = _zips[platform];
				string zipSourcePath = Path.Combine(chromiumDirectory, zipName);
				
				if (!Directory.Exists(chromiumDirectory))
				{
					Directory.CreateDirectory(chromiumDirectory);
				}
				
				// A missing resource yields a null stream, so CopyTo throws and Unpack returns
				// false.
				using (Stream archive = Resources.GetStream(zipName))
				{
					// FileMode.Create overwrites any copy of the zip left by an earlier failed
					// run.
					using (FileStream fs = new FileStream(zipSourcePath, FileMode.Create, FileAccess.Write))
					{ 
						archive.CopyTo(fs);
					}
				}
				
				if(platform == Platform.MacOS)
				{
					// On macOS the external unzip tool is used instead of ZipFile, and a missing
					// tool throws from Process.Start.
					NativeExtractToDirectory(zipSourcePath, chromiumDirectory);
				}
				else
				{
					// This overload throws when an extracted file already exists, so unpacking
					// twice into the same directory returns false.
					ZipFile.ExtractToDirectory(zipSourcePath, chromiumDirectory);
				}
				
				// The zip is deleted only on success, so an exception above leaves it on disk.
				File.Delete(zipSourcePath);
				
				return true;
			} 
			catch (Exception ex) 
			{
				Console.WriteLine(ex.Message);
				return false;
			}
		}
		
		internal static Platform GetCurrentPlatform()
		{
			if(System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX))
			{
				return Platform.MacOS;
			}
			if(System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
			{
				return Platform.Linux;
			}
			if(System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
			{
				// Any Windows architecture other than X64, including Arm64, maps to Win32.
				if(System.Runtime.InteropServices.RuntimeInformation.OSArchitecture != System.Runtime.InteropServices.Architecture.X64)
				{
					return Platform.Win32;
				}
				return Platform.Win64;
			}
			return Platform.Unknown;
		}

		private static void NativeExtractToDirectory(string zipPath, string folderPath)
		{
			using (Process unpacking = new Process())
			{
				unpacking.StartInfo.FileName = "unzip";
				unpacking.StartInfo.Arguments = "\"" + zipPath + "\" -d \"" + folderPath + "\"";
				unpacking.Start();
				// Waiting ensures extraction finishes before the zip is deleted, but the exit code
				// is not read.
				unpacking.WaitForExit();
			}
		}
	}
	
	/// <summary>
	/// Resources
	/// </summary>
	internal static class Resources
	{
        public static Stream GetStream(string name)
        {
			// The resource name is this prefix plus the zip name, for example
			// SautinSoft.PdfVision.chrome-win.zip.
			string folder = "SautinSoft.PdfVision.";
            try
            {
                return typeof(ChromiumEngine).GetTypeInfo().Assembly.GetManifestResourceStream(folder + name);
            }
            catch
            {
				return null;
            }
        }
	}
	enum Platform
	{
		Unknown=0,
		MacOS=1,
		Linux=2,
		Win32=3,
		Win64=4
	}
}
