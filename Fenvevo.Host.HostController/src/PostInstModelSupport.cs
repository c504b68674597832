/*
 * Provides one shared instance, created on first access of Instance, whose Load call reads the
 * model support file from a data folder beside the running assembly as raw bytes, or gets null
 * when the file is absent.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.IO;
using System.IO.Compression;

namespace Fenvevo.Host.HostController
{
    public class PostInstModelSupport
    {
        private static PostInstModelSupport instance;

        private PostInstModelSupport()
        {

        }

        public static PostInstModelSupport Instance
        {
            get
            {
                // Returns the object made on the first call; later calls reuse it.
                if (instance != null)
                    return instance;

                instance = new PostInstModelSupport();
                return instance;
            }
        }

        public void Load()
        {
            byte[] modelSupportbinaryData;

            modelSupportbinaryData = LoadDataFile();
        }

        protected byte[] LoadDataFile()
        {
            // Keeps the assembly path up to and including its last backslash, so X:\app\Host.dll
            // gives X:\app\; with no backslash the prefix is empty and the path becomes relative.
            string basePath = Assembly.GetExecutingAssembly().Location.Substring(0, Assembly.GetExecutingAssembly().Location.LastIndexOf('\\') + 1);
            string filename = basePath + "data\\" + "modelsupport.xml";

            byte[] data;

            FileInfo fileinfo = new FileInfo(filename);
            // A missing file yields null rather than an exception.
            if (fileinfo.Exists)
            {
                FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read);
                BinaryReader reader = new BinaryReader(stream);
                data = reader.ReadBytes((int)stream.Length);
                // Closing the reader also closes the underlying FileStream.
                reader.Close();
            }
            else
            {
                data = null;
            }

            return data;
        }
    }
}
