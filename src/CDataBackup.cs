/*
 * Loads and saves the projector settings as an XML-serialized list of CProjectorData in the user
 * application data DATA folder, next to a .xbak backup path. LoadFile deserializes into a work
 * list and replaces the caller's list only when parsing succeeded, wrapping each entry in a new
 * CProjector. SaveFile collects each projector's ProjectorData and passes both paths to FileBackup
 * before it overwrites the XML file.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace プロジェクタ自動OFF
{
    public class CDataBackup
    {
        internal static void LoadFile(List<CProjector> ProjectorList)
        {
            bool SetupData_SetFlag = false;
            bool SetupData_Load = false;

            List<CProjectorData> ProjectorWorkList = new List<CProjectorData>();

            string path = DllShare.CApp.GetUserAppDataPath() + @"\DATA\SetupData.xml";
            string backupPath = DllShare.CApp.GetUserAppDataPath() + @"\DATA\SetupData.xbak";

            // The loop repeats only while parsing has failed and SetupData_Load is still true.
            // LoadFileSet and LoadErrorAction both receive that flag by reference and decide
            // whether another attempt is made.
            do
            {
                if (!DllShare.CFile.LoadFileSet(ref SetupData_Load, path, backupPath)) { break; }

                XmlSerializer serializer = new XmlSerializer(typeof(List<CProjectorData>));

                // With CheckCharacters off, the reader accepts characters that are invalid in XML
                // instead of throwing on them.
                XmlReaderSettings set = new XmlReaderSettings {CheckCharacters = false};

                using (StreamReader sr = new StreamReader(path))
                {
                    using (XmlReader xmlReader = XmlReader.Create(sr, set))
                    {
                        try
                        {
                            ProjectorWorkList = (List<CProjectorData>)serializer.Deserialize(xmlReader);
                            SetupData_SetFlag = true;
                        }
                        catch
                        {
                            DllShare.CFile.LoadErrorAction(ref SetupData_Load, "SetupDataファイル");
                        }
                    }
                }
            } while (!SetupData_SetFlag && SetupData_Load);

            // If loading fails, the caller's list is left as it was rather than cleared.
            if (SetupData_SetFlag)
            {
                ProjectorList.Clear();
                for (int i = 0; i < ProjectorWorkList.Count; i++)
                {
                    CProjector workProj = new CProjector(ProjectorWorkList[i]);
                    ProjectorList.Add(workProj);
                }
            }
        }

        internal static void SaveFile(List<CProjector> ProjectorList)
        {
            List<CProjectorData> ProjectorWorkList = new List<CProjectorData>();

            for (int i = 0; i < ProjectorList.Count; i++)
            {
                ProjectorWorkList.Add(ProjectorList[i].ProjectorData);
            }

            string path = DllShare.CApp.GetUserAppDataPath() + @"\DATA\SetupData.xml";
            string backupPath = DllShare.CApp.GetUserAppDataPath() + @"\DATA\SetupData.xbak";

            DllShare.CFile.FileBackup(path, backupPath);

            XmlSerializer serializer = new XmlSerializer(typeof(List<CProjectorData>));

            using (StreamWriter sw = new StreamWriter(path))
            {
                serializer.Serialize(sw, ProjectorWorkList);
                sw.Flush();
            }
        }
    }
}
