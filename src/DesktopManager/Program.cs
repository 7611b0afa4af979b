/*
 * Registers a "udcap" folder beside the running executable as an OpenVR external driver. Main runs
 * the one method, which edits the JSON paths file under local application data in place.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace AddOpenVRPath
{
    class Program
    {
        static void Main(string[] args)
        {

            AddOpenVRPath();

        }


        public static void AddOpenVRPath()
        {
            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + @"\openvr\openvrpaths.vrpath";

            // If the paths file is missing, nothing is created.
            if (!System.IO.File.Exists(path))

                return;

            string json = System.IO.File.ReadAllText(path);


            JObject jObject = JObject.Parse(json);

            JArray external_drivers = jObject["external_drivers"] as JArray;

            if (external_drivers == null)
            {
                external_drivers = new JArray();
            }

            for (int i = 0; i < external_drivers.Count; i++)
            {
                
                // Entries mentioning udcap but pointing elsewhere are removed, and i-- keeps the
                // following entry from being skipped. An exact match returns at once, leaving the
                // file unwritten.
                if (external_drivers.ElementAt(i).ToString().Contains("udcap"))
                {
                    if (external_drivers.ElementAt(i).ToString() != AppDomain.CurrentDomain.BaseDirectory + @"udcap\")
                    {
                        external_drivers.RemoveAt(i);
                        i--;
                    }
                    else { return; }
                }
            }



            string udcapFolder = AppDomain.CurrentDomain.BaseDirectory + @"udcap\";

            // The folder goes first in external_drivers, ahead of the existing entries.
            external_drivers.AddFirst(udcapFolder);


            jObject["external_drivers"] = external_drivers;

            System.IO.File.WriteAllText(path, jObject.ToString());
        }
    }
}
