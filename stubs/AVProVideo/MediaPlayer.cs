// Stand-in for AVPro Video's MediaPlayer (RenderHeads.Media.AVProVideo), the video player
// component. Nothing is decoded: opening a file that exists makes the control report it can play.
using System.IO;
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public interface IMediaControl
    {
        bool CanPlay();
    }

    public class MediaPlayer : MonoBehaviour
    {
        public enum FileLocation
        {
            AbsolutePathOrURL,
            RelativeToProjectFolder,
            RelativeToStreamingAssetsFolder,
            RelativeToDataFolder,
            RelativeToPeristentDataFolder,
        }

        public FileLocation m_VideoLocation = FileLocation.RelativeToStreamingAssetsFolder;
        public string m_VideoPath;
        public bool m_AutoStart = true;
        public IMediaControl m_Control;

        class Control : IMediaControl
        {
            public bool loaded;
            public bool CanPlay() => loaded;
        }

        void Awake()
        {
            m_Control = new Control();
        }

        public bool OpenVideoFromFile(FileLocation location, string path, bool autoPlay = true)
        {
            m_VideoLocation = location;
            m_VideoPath = path;
            m_AutoStart = autoPlay;
            string full = path;
            if (location == FileLocation.RelativeToPeristentDataFolder) full = Path.Combine(Application.persistentDataPath, path);
            else if (location == FileLocation.RelativeToDataFolder) full = Path.Combine(Application.dataPath, path);
            bool ok = File.Exists(full);
            if (m_Control == null) m_Control = new Control();
            ((Control)m_Control).loaded = ok;
            return ok;
        }
    }
}
