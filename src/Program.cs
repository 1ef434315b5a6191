/*
 * Starts the application by locating the program's folder, handing it to PPCTableConnection,
 * running database setup only when tables.sdf is absent, and opening FormMain. It also provides
 * the assembly version, its code folder and embedded bitmaps.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;

namespace Selmerix.DiveTables.PocketPC
{
	static class Program
	{
		/// <summary>
		/// Der Haupteinstiegspunkt für die Anwendung.
		/// </summary>
		[MTAThread]
		static void Main()
		{
			// tables.sdf lives beside the program; the first start creates it with its tables.
			string folder = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			bool newDatabase = !System.IO.File.Exists(System.IO.Path.Combine(folder, "tables.sdf"));
			PPCTableConnection.tableConnection = folder;
			if (newDatabase)
				PPCTableConnection.SetupDatabase();

			Application.Run(new FormMain());
		}

		#region Version

		public static string Version
		{
			get { return Assembly.GetExecutingAssembly().GetName().Version.ToString();	}
		}

		#endregion

		public static string Path
		{
			get
			{
				string path;

				path = Assembly.GetExecutingAssembly().GetName().CodeBase;
				// Keeps everything up to and including the last backslash, so \A\B\c.exe gives
				// \A\B\; without any backslash the result is empty.
				path = path.Substring(0, path.LastIndexOf("\\") + 1);

				return path;
			}
		}

        public static Bitmap GetBitMap(string filename)
        {
            try
            {
                System.IO.Stream resource = Assembly.GetExecutingAssembly().GetManifestResourceStream(filename);
                return new Bitmap(resource);
               
            }
            catch
            {
                // Any failure, such as an unknown resource name, returns null, so callers must
                // check the result.
                return null;
            }
        }
	}
}
