/*
 * Writes and removes the five files OpenVPN needs for one connection, all named after one id: CA
 * certificate, client certificate, key, credentials and .ovpn config. SaveConfig decodes the
 * base64 parts, fills the config template's placeholders and writes the set to a temp folder, the
 * OpenVPN config folder or a chosen folder. The Clean methods delete the same five names.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using it.dratefen.vpnbox.api;
using System.Collections.Generic;
using vpnboxApi = it.dratefen.vpnbox.api.ConnectionManager;

namespace vpn_center_client
{
	class PTP: OpenVPNBase
	{
		static string TempPath()
		{
			// Uses the svc subfolder, which is separate from the svctmp folder that Exec uses.
			string pathTemp = Path.Combine(Path.GetTempPath(), "svc");

			if (!Directory.Exists(pathTemp))
			{
				Directory.CreateDirectory(pathTemp);
			}
            return pathTemp;
		}

		public static string EncodePassword(string password)
		{
			SHA1Managed sha1 = new SHA1Managed();
			byte[] hash = sha1.ComputeHash(Encoding.UTF8.GetBytes(password));
			// Lowercase hex of the 20-byte SHA-1 hash, so every password yields 40 characters.
			return String.Join("", Array.ConvertAll(hash, b => b.ToString("x2")));
		}

		public static string SaveUserConfig(Device device, Dictionary<string, string> config, string path)
		{
			// An empty path makes the config refer to its files by bare name, e.g. tag_ca.crt,
			// while the files go to the chosen folder.
			return SaveConfig(device.tag, device, config, "", path);
		}

		public static string SaveTempConfig(Device device, Dictionary<string, string> config)
		{
			return SaveConfig(vpnboxApi.Username, device, config, TempPath(), TempPath());
		}

		public static string SaveServiceConfig(Device device, Dictionary<string, string> config)
		{
			return SaveConfig(vpnboxApi.Username, device, config, OpenVPNBase.PATH_CONFIG(), OpenVPNBase.PATH_CONFIG());
		}

		/// <summary>
		/// path goes into the config's file references and filepath is where the files are written.
		/// The keys ca, crt, key and conf must all be present.
		/// </summary>
		private static string SaveConfig(string id, Device device, Dictionary<string, string> config, string path, string filepath)
		{
			string str_ca = VPNBox.unBase64(config["ca"]);
			string str_crt = VPNBox.unBase64(config["crt"]);
			string str_key = VPNBox.unBase64(config["key"]);
			string str_conf = VPNBox.unBase64(config["conf"]);

			string path_ca = String.Format("{0}_ca.crt", id);
			string path_crt = String.Format("{0}.crt", id);
			string path_key = String.Format("{0}.key", id);
            string path_password = String.Format("{0}.auth", id);
			string path_config = Path.Combine(filepath, String.Format("{0}.ovpn", id));

			// All names are checked before anything is written, so a rejected id leaves no partial
			// set.
			EnsureInsideFolder(filepath, path_ca);
			EnsureInsideFolder(filepath, path_crt);
			EnsureInsideFolder(filepath, path_key);
			EnsureInsideFolder(filepath, path_password);
			EnsureInsideFolder(filepath, String.Format("{0}.ovpn", id));

			// {PORT} and {SERVER_PORT} both take the device port, and {SERVER} does not match
			// inside {SERVER_PORT}.
			str_conf = str_conf.Replace("{PORT}", device.port);
			str_conf = str_conf.Replace("{SERVER}", vpnboxApi.Host);
			str_conf = str_conf.Replace("{SERVER_PORT}", device.port);
			// Backslashes are doubled, e.g. C:\cfg\a_ca.crt becomes C:\\cfg\\a_ca.crt.
			str_conf = str_conf.Replace("{PATH_CA}", Path.Combine(path, path_ca).Replace("\\", "\\\\"));
			str_conf = str_conf.Replace("{PATH_CERT}", Path.Combine(path, path_crt).Replace("\\", "\\\\"));
			str_conf = str_conf.Replace("{PATH_KEY}", Path.Combine(path, path_key).Replace("\\", "\\\\"));
            str_conf = str_conf.Replace("{PATH_AUTHFILE}", Path.Combine(path, path_password).Replace("\\", "\\\\"));

			File.WriteAllText(Path.Combine(filepath, path_ca), str_ca);
			File.WriteAllText(Path.Combine(filepath, path_crt), str_crt);
			File.WriteAllText(Path.Combine(filepath, path_key), str_key);
            // The username goes on the first line and the password on the second.
            File.WriteAllText(Path.Combine(filepath, path_password), String.Format("{0}\n{1}", vpnboxApi.Username, vpnboxApi.Password));
			File.WriteAllText(path_config, str_conf);

			return path_config;
		}

		/// <summary>
		/// Throws if name resolves outside folder: folder C:\cfg with name ..\x.key gives C:\x.key.
		/// The added separator stops a sibling such as C:\cfg2 from passing.
		/// </summary>
		private static void EnsureInsideFolder(string folder, string name)
		{
			string root = Path.GetFullPath(String.IsNullOrEmpty(folder) ? "." : folder);
			if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				root += Path.DirectorySeparatorChar;
			}

			string full = Path.GetFullPath(Path.Combine(root, name));
			if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
			{
				throw new ArgumentException(String.Format("Invalid configuration file name [{0}]", name));
			}
		}

		public static void CleanTempConfig(string device)
		{
			CleanOpenVPNConfig(Path.Combine(TempPath(), device));
		}

		public static void CleanServiceConfig(string device)
		{
			CleanOpenVPNConfig(Path.Combine(OpenVPNBase.PATH_CONFIG(), device));
		}

		/// <summary>
		/// device is a folder plus base name without extension, and each file is deleted only if it
		/// exists.
		/// </summary>
		public static void CleanOpenVPNConfig(string device)
		{
			string path_ca = String.Format("{0}_ca.crt", device);
			string path_crt = String.Format("{0}.crt", device);
			string path_key = String.Format("{0}.key", device);
            string path_password = String.Format("{0}.auth", device);
			string path_config = String.Format("{0}.ovpn", device);

			if (File.Exists(path_ca))
			{
				File.Delete(path_ca);
			}

			if (File.Exists(path_crt))
			{
				File.Delete(path_crt);
			}

			if (File.Exists(path_key))
			{
				File.Delete(path_key);
			}

            if (File.Exists(path_password))
            {
                File.Delete(path_password);
            }

			if (File.Exists(path_config))
			{
				File.Delete(path_config);
			}
		}

		public static bool IsServiceConfigured()
		{
			// Checks for the same name that SaveServiceConfig writes for the current user.
			return File.Exists(String.Format("{0}.ovpn", Path.Combine(OpenVPNBase.PATH_CONFIG(), vpnboxApi.Username)));
		}
	}
}
