/*
 * Reads the device owner name and a stored code from the registry, and checks the code against a
 * value derived from that name. PPCTableRegistry wraps the registry reads and writes and turns
 * failures into empty, null or false results. Registration caches the code, and Register writes a
 * code back only after CheckRegistrationCode accepts it.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Text;
using System.Windows.Forms;
using OpenNETCF.Win32;

namespace Selmerix.DiveTables.PocketPC
{
	/// <summary>
	/// Summary description for PPCTableRegistry.
	/// </summary>
	public class PPCTableRegistry 
	{
		public PPCTableRegistry()
		{
			// Constructor
		}

		public static string OwnerName()
		{
			byte[] ownerBytes = new byte[1024];
			string ownerName;
			OpenNETCF.Win32.RegistryKey key = OpenNETCF.Win32.Registry.CurrentUser;
			key = key.OpenSubKey("\\ControlPanel\\Owner");

			try
			{
				ownerBytes = (byte[])key.GetValue("Owner");
				// Decodes only the first 72 bytes, which is 36 UTF-16 characters, then cuts at the
				// first NUL. A value shorter than 72 bytes throws into the catch and gives an
				// empty name.
				ownerName = System.Text.Encoding.Unicode.GetString(ownerBytes, 0, 72);
				int pos = ownerName.IndexOf("\0");
				if (pos > 0)
					ownerName = ownerName.Substring(0, pos);
			}
			catch
			{
				ownerName = "";
			}

			return ownerName;
		}

		/// <summary>
		/// A missing key or value, or any read failure, ends in the catch and gives null.
		/// </summary>
		public static string getDTValue(string key)
        {
			try
            {
				OpenNETCF.Win32.RegistryKey localMachine = OpenNETCF.Win32.Registry.LocalMachine;
				OpenNETCF.Win32.RegistryKey mySubKey = localMachine.OpenSubKey("SOFTWARE\\Selmerix\\Dive Tables");
				return mySubKey.GetValue(key).ToString();
			}
			catch
            {
			}
			return null;
		}

		public static bool setDTValue(string key, string val)
        {
			OpenNETCF.Win32.RegistryKey myKey;
			bool res = true;
            try
            {
				myKey = OpenNETCF.Win32.Registry.LocalMachine;
				OpenNETCF.Win32.RegistryKey mySubKey = myKey.CreateSubKey("SOFTWARE\\Selmerix\\Dive Tables");
				mySubKey.SetValue(key, val);
			}
			catch
            {
                res = false;
			}
            return res;
		}

	}


	/// <summary>
	/// Summary description for Registration.
	/// </summary>
	public class Registration
    {
		// #################### Properties ####################

        public Registration()
        {
        }

        private static string m_regCode;

		
		public static string OwnerName
		{
			get {return PPCTableRegistry.OwnerName();}
		}

		public static string RegistrationCode
		{
			get
			{
				// The code is cached after the first non-empty read. A null or empty cache
				// triggers another registry read on each access.
				if (m_regCode == "" || m_regCode == null)
                {
					try
                    {
						m_regCode = PPCTableRegistry.getDTValue("RegistrationCode");
					}
					catch
                    {
					}
				}
				return m_regCode;
			}
		}

		public static bool IsRegistered()
        {
			return CheckRegistrationCode(RegistrationCode);
		}

		/// <summary>
		/// Caches and stores the code only when it checks out. The outcome of the registry write
		/// does not change the return value.
		/// </summary>
		public static bool Register(string regCode)
        {
			if (CheckRegistrationCode(regCode))
            {
				m_regCode = regCode;
				PPCTableRegistry.setDTValue("RegistrationCode", regCode);
				return true;
			}
            return false;
		}

		/// <summary>
		/// Compares the codes as numbers, so surrounding whitespace or leading zeros still match. A
		/// non-numeric or overflowing code throws inside the try and counts as not registered.
		/// </summary>
		public static bool CheckRegistrationCode(string registrationCode)
		{
            try
            {
                if (OwnerName == null || registrationCode == null) return false;
                string rcode = Registration.CalculateRegistrationCode(OwnerName, 392);
                int val1 = int.Parse(rcode);
                int val2 = int.Parse(registrationCode);
                if (val2 == val1) 
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
		}

        /// <summary>
        /// Sums the character codes of name, doubles the sum and adds dVal. For name Ab with dVal
        /// 392 that gives (65 + 98) * 2 + 392 = 718.
        /// </summary>
        public static string CalculateRegistrationCode(string name, int dVal)
        {
            int num1;
            if (name == null)
                return null;
                int num2 = 0;
                for (int index = 0; index < name.Length; ++index)
                    num2 += (int)name[index];
                num1 = num2 * 2 + dVal;
            return num1.ToString();
        }

    }
}
