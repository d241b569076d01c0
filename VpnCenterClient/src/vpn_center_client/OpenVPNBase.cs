/*
 * Drives a local OpenVPN installation on Windows: it finds the install folder through the
 * registry, starts, stops and reconfigures the OpenVPN service, launches external programs, and
 * ends running openssl and OpenVPN processes. ExecProc wraps one setup step for a BackgroundWorker
 * and reports progress before and after it. It returns 0 on success, -2 on cancellation or the
 * step number on failure, and leaves the failure text in the shared static LastError.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using System.Windows.Forms;
using it.dratefen.logger;
using Microsoft.Win32;
using System.ComponentModel;

namespace vpn_center_client
{
	class OpenVPNBase
	{
		/// <summary>
		/// ServiceController accepts this display name, while sc is given the short service name
		/// below.
		/// </summary>
		static string SERVICE_NAME = "OpenVPN Service";
		static string SERVICE_NAME_SHORT = "OpenVPNService";
		/// <summary>
		/// Milliseconds; the wait limit for each service state change.
		/// </summary>
		static int SERVICE_CMD_TIMEOUT = 30 * 1000; //30 sec
		static string OPENSSL_IMAGE = "openssl";
		static string OPENVPN_IMAGE = "OpenVPN";

		public static string LastError { get; set; }

        /// <summary>
        /// Kills every openssl process, then every OpenVPN process, waiting for each one to exit. A
        /// failure on one process, such as one that already ended, is ignored so the rest are still
        /// handled.
        /// </summary>
        public static void CloseAppendedOpenSSL()
        {
            try
            {
                Process[] processes = Process.GetProcessesByName(OPENSSL_IMAGE);
                foreach (Process toKill in processes)
                {
                    try
                    {
                        toKill.Kill();
                        toKill.WaitForExit();
                    }
                    catch { }
                }

                processes = Process.GetProcessesByName(OPENVPN_IMAGE);
                foreach (Process toKill in processes)
                {
                    try
                    {
                        toKill.Kill();
                        toKill.WaitForExit();
                    }
                    catch { }
                }
            }
            catch { }
        }

		/// <summary>
		/// Starts the program through the shell with the svctmp temp folder as working directory,
		/// blocks until it exits and returns its exit code. Any failure is logged and reported as
		/// -1, and the window stays hidden unless ShowForm is true.
		/// </summary>
		protected static int Exec(string FileName, string Args = "", bool ShowForm = false)
		{
			try
			{
				ProcessStartInfo psi = new ProcessStartInfo(FileName);
				psi.WorkingDirectory = OpenVPNBase.PATH_APP_TMP();
				psi.UseShellExecute = true;

				if (!ShowForm)
				{
					psi.WindowStyle = ProcessWindowStyle.Hidden;
					psi.CreateNoWindow = true;
				}

				if (Args.Length > 0)
				{
					psi.Arguments = Args;
				}

				using (Process p = Process.Start(psi))
				{
					p.WaitForExit();

					Logger.Add(LogLevel.DEBUG, String.Format("EXE FILE [{0}] ARGS [{1}]", FileName, Args));
					Logger.Add(LogLevel.DEBUG, String.Format("EXIT CODE [{0}]", p.ExitCode));

					return p.ExitCode;
				}
			}
			catch (Exception ex)
			{
				Logger.Add(LogLevel.ERROR, String.Format("ERROR Exec [{0}] [{1}]", FileName, ex.Message), ex);
				return -1;
			}
		}

		/// <summary>
		/// Reads a string value under HKEY_LOCAL_MACHINE, using the 64-bit view on 64-bit Windows
		/// so a 32-bit process sees the native keys. A missing key or value throws inside the try
		/// and is logged, and the method then returns an empty string.
		/// </summary>
		protected static string GetKey(string Path, string Key)
		{
			try
			{
				using (RegistryKey rk = RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine,
					Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32))
				if (rk != null)
				{
					using (RegistryKey subKey = rk.OpenSubKey(Path))
					if (subKey != null)
					{
						object objKey = subKey.GetValue(Key);

						if (objKey != null)
						{
							return objKey as String;
						}
						else
						{
							throw new Exception("ERROR READING REGISTRY STRING");
						}
					}
					else
					{
						throw new Exception("ERROR READING REGISTRY KEY");
					}
				}
				else
				{
					throw new Exception("ERROR READING MAIN REGISTRY");
				}

			}
			catch (Exception ex)
			{
				Logger.Add(LogLevel.ERROR, String.Format("ERROR GetKey  [{0}]:[{1}]", Path, Key), ex);
				return "";
			}
		}

		public static string PATH_INSTALL()
		{
			Logger.Add(LogLevel.DEBUG, "GETTING OPENVPN REGKEY [Software\\OpenVPN\\DEFAULT]");

			// A null name reads the default, unnamed value of the key.
			return GetKey("Software\\OpenVPN", null);
		}

		public static string PATH_CONFIG()
		{
			Logger.Add(LogLevel.DEBUG, "GETTING OPENVPN REGKEY [Software\\OpenVPN\\config_dir]");

			// The config folder is created on first request, so callers can write into the
			// returned path directly.
			string CONFIG_PATH = Path.Combine(OpenVPNBase.PATH_INSTALL(), "config");

			if (!Directory.Exists(CONFIG_PATH))
			{
				Directory.CreateDirectory(CONFIG_PATH);
			}

			return CONFIG_PATH;
		}

		public static string PATH_OPENSSL()
		{
			return Path.Combine(OpenVPNBase.PATH_INSTALL(), "bin\\openssl.exe");
		}

		public static string PATH_APP_TMP()
		{
			string tmp = System.IO.Path.GetTempPath();

			if (!Directory.Exists(Path.Combine(tmp, "svctmp")))
			{
				Directory.CreateDirectory(Path.Combine(tmp, "svctmp"));
			}

			return Path.Combine(tmp, "svctmp");
		}

		public static string PATH_APP()
		{
			FileInfo pathAppInfo = new FileInfo(Assembly.GetEntryAssembly().Location);

			return pathAppInfo.DirectoryName;
		}

		/// <summary>
		/// Runs one step: Proc goes to the debug log and HRProc becomes the progress text at Perc
		/// percent. If fn returns false or throws, LastError holds HRProc or the exception message
		/// and Step is returned. Cancellation is checked only after a step succeeds. Example: a
		/// failing step 3 returns 3, a cancelled step returns -2 and success returns 0.
		/// </summary>
		protected static int ExecProc(Func<bool> fn, string Proc, string HRProc, int Step, int Perc, BackgroundWorker Worker)
		{
			try
			{
				OpenVPNBase.LastError = "";
				Logger.Add(LogLevel.DEBUG, Proc);
				Worker.ReportProgress(Perc, HRProc + "...");

				if (!fn())
				{
					OpenVPNBase.LastError = HRProc;
					return Step;
				}

				Worker.ReportProgress(Perc, HRProc + " OK");

				if (Worker.CancellationPending)
				{
					return -2;
				}
			}
			catch (Exception ex)
			{
				OpenVPNBase.LastError = ex.Message;
				Logger.Add(LogLevel.ERROR, ex.Message, ex);
				return Step;
			}

			return 0;
		}

		/// <summary>
		/// Same contract, but fn receives Name. This overload neither sets LastError nor catches,
		/// so an exception from fn reaches the caller.
		/// </summary>
		protected static int ExecProc(Func<string, bool> fn, string Name, string Proc, string HRProc, int Step, int Perc, BackgroundWorker Worker)
		{
			Logger.Add(LogLevel.DEBUG, Proc);
			Worker.ReportProgress(Perc, HRProc + "...");
			if (!fn(Name))
			{
				return Step;
			}

			Worker.ReportProgress(Perc, HRProc + " OK");

			if (Worker.CancellationPending)
			{
				return -2;
			}

			return 0;
		}

		public static void OpenGUI()
		{
			// Starts openvpn-gui.exe from the folder of the registered exe_path in a visible
			// window, and only if that file exists. Exec waits for exit, so this call blocks until
			// the GUI closes.
			string PATH_OVPN_BIN = GetKey("Software\\OpenVPN-GUI", "exe_path");

 			if (File.Exists(PATH_OVPN_BIN))
 			{
 				PATH_OVPN_BIN = Path.Combine(new FileInfo(PATH_OVPN_BIN).DirectoryName, "openvpn-gui.exe");
                Exec(PATH_OVPN_BIN, "", true);
 			}
            
		}

		public static bool ChangeServiceStartMode()
		{
			Logger.Add(LogLevel.DEBUG, "CHANGIN OPENVPN SERVICE START MODE");
			// sc needs the space after start=; success is judged only by an exit code of 0.
			return Exec("sc", String.Format("config {0} start= auto", SERVICE_NAME_SHORT)) == 0;
		}

		public static bool ChangeServiceStartManual()
		{
			Logger.Add(LogLevel.DEBUG, "CHANGIN OPENVPN SERVICE START MODE");
			return Exec("sc", string.Format("config {0} start= manual", SERVICE_NAME_SHORT)) == 0;
		}

		public static bool StartService()
		{
			Logger.Add(LogLevel.DEBUG, "STARTING OPENVPN SERVICE");
			// Returns true at once if the service is already running or starting. WaitForStatus
			// throws a timeout exception after 30 seconds instead of returning false, and the
			// first ExecProc overload turns that exception into a failed step.
			using (ServiceController serviceController = new ServiceController(SERVICE_NAME))
			{
				TimeSpan timeout = TimeSpan.FromMilliseconds(SERVICE_CMD_TIMEOUT);

				if (serviceController.Status == ServiceControllerStatus.StartPending || serviceController.Status == ServiceControllerStatus.Running)
				{
					return true;
				}

				serviceController.Start();
				serviceController.WaitForStatus(ServiceControllerStatus.Running, timeout);

				return true;
			}
		}

		public static bool StopService()
		{
			Logger.Add(LogLevel.DEBUG, "STOPPING OPENVPN SERVICE");
			using (ServiceController serviceController = new ServiceController(SERVICE_NAME))
			{
				TimeSpan timeout = TimeSpan.FromMilliseconds(SERVICE_CMD_TIMEOUT);

				// A service that is still stopping counts as done, without waiting for it to
				// finish.
				if (serviceController.Status == ServiceControllerStatus.Stopped || serviceController.Status == ServiceControllerStatus.StopPending)
				{
					return true;
				}

				serviceController.Stop();
				serviceController.WaitForStatus(ServiceControllerStatus.Stopped, timeout);

				return true;
			}
		}

		/// <summary>
		/// Any error opening or querying the service, including a service that is not installed, is
		/// reported as Stopped.
		/// </summary>
		public static ServiceControllerStatus ServiceStatus()
		{
			try
			{
				using (ServiceController serviceController = new ServiceController(SERVICE_NAME))
				{
					return serviceController.Status;
				}
			}
			catch
			{
				return ServiceControllerStatus.Stopped;
			}
		}

		public static bool RestartService()
		{
			Logger.Add(LogLevel.DEBUG, "RESTARTING OPENVPN SERVICE");
			using (ServiceController serviceController = new ServiceController(SERVICE_NAME))
			{
				int millisec1 = Environment.TickCount;
				TimeSpan timeout = TimeSpan.FromMilliseconds(SERVICE_CMD_TIMEOUT);

				Logger.Add(LogLevel.DEBUG, "STOPPING OPENVPN SERVICE");
				// Stop errors, such as the service already being stopped, are ignored so the start
				// still runs.
				try
				{
					serviceController.Stop();
					serviceController.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
				}
				catch
				{ }

				// count the rest of the timeout
				int millisec2 = Environment.TickCount;
				// Start gets only what is left of the 30-second budget: if stopping took 12000 ms,
				// the start wait is 18000 ms.
				timeout = TimeSpan.FromMilliseconds(SERVICE_CMD_TIMEOUT - (millisec2 - millisec1));

				Logger.Add(LogLevel.DEBUG, "STARTRING OPENVPN SERVICE");
				serviceController.Start();
				serviceController.WaitForStatus(ServiceControllerStatus.Running, timeout);

				return true;
			}
		}
	}
}
