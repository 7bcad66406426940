/*
 * Saves a list of host name and port pairs as XML in a fixed file under the all-users profile
 * folder and loads it back. Serialize writes the given object, logs any failure to the console and
 * rethrows it. Deserialize returns a fresh instance with a null HostList when the file is missing
 * or unreadable.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Balloon_Finder
{
    [Serializable]
    public class SAPRSISServers
    {
        public struct APRSISHost
        {
            public string Hostname;
            public int Port;
        }

        private APRSISHost[] _HostList;

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create instances when reading.
        /// </summary>
        public SAPRSISServers()
        {
            
        }

		public static void Serialize(SAPRSISServers oS)
		{
			try
			{
				// The path is the AllUsersProfile variable, with a trailing backslash added if
				// needed, followed by the Balloon Finder subfolder and the file name.
				string strPath = System.Environment.GetEnvironmentVariable("AllUsersProfile");
				if (!strPath.EndsWith("\\"))
					strPath += "\\";
				strPath += "Balloon Finder\\APRSIS.xml";
				XmlSerializer serializer = new XmlSerializer(oS.GetType());
				// The "Balloon Finder" folder must already exist; if it does not, the error is
				// written to the console and passed on to the caller, and nothing is saved.
				using (StreamWriter sw = File.CreateText(strPath))
				{
					serializer.Serialize(sw, oS);
					sw.Flush();
				}
			}
			catch (Exception ex)
			{
				System.Console.WriteLine("Exception when serializing:");
				System.Console.WriteLine(ex.Message);
				throw;
			}

		}

		public static SAPRSISServers Deserialize()
		{
			string strPath = System.Environment.GetEnvironmentVariable("AllUsersProfile");
			if (!strPath.EndsWith("\\"))
				strPath += "\\";
			strPath += "Balloon Finder\\APRSIS.xml";

			try
			{
				XmlSerializer deserializer = new XmlSerializer(typeof(SAPRSISServers));
				using (StreamReader sr = File.OpenText(strPath))
				{
					SAPRSISServers oSettingsRead = (SAPRSISServers)deserializer.Deserialize(sr);
					return oSettingsRead;
				}
			}
			catch (Exception)
			{
				return new SAPRSISServers();
			}
		}

		public APRSISHost[] HostList
		{
			get
			{
				return _HostList;
			}
			set
			{
				_HostList = value;
			}
		}
    }
}
