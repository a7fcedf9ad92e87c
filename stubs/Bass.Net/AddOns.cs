// Stand-in for the Bass.Net add-ons BASSCD, BASS_APE, BASSFLAC, BASSMIDI and BASS_FX (namespaces
// Un4seen.Bass.AddOn.*), which no registry serves. Their streams are handles of the Bass stand-in
// and play no sound. CD drives and tracks are read from the system: Windows shows each audio
// track of a disc as a TrackNN.cda file in the drive's root.
namespace Un4seen.Bass.AddOn.Cd
{
    using System;
    using System.IO;
    using System.Linq;

    public static class BassCd
    {
        private static DriveInfo[] Drives()
        {
            return DriveInfo.GetDrives().Where(d => d.DriveType == DriveType.CDRom).ToArray();
        }

        /// <summary>The track files of a drive in order; null when there is no such drive or no disc.</summary>
        private static string[] Tracks(int drive)
        {
            DriveInfo[] drives = Drives();
            if (drive < 0 || drive >= drives.Length || !drives[drive].IsReady)
            {
                return null;
            }
            string[] tracks = Directory.GetFiles(drives[drive].RootDirectory.FullName, "*.cda");
            Array.Sort(tracks, StringComparer.OrdinalIgnoreCase);
            return tracks;
        }

        public static int BASS_CD_GetDriveCount()
        {
            return Drives().Length;
        }

        /// <summary>Number of audio tracks; -1 when there is no drive or disc.</summary>
        public static int BASS_CD_GetTracks(int drive)
        {
            string[] tracks = Tracks(drive);
            return tracks == null ? -1 : tracks.Length;
        }

        /// <summary>Length of a track (0-based) in seconds; -1 when it is not there.</summary>
        public static double BASS_CD_GetTrackLength(int drive, int track)
        {
            string[] tracks = Tracks(drive);
            if (tracks == null || track < 0 || track >= tracks.Length)
            {
                return -1;
            }
            // A .cda file holds the track's length in sectors (75 a second) at byte 32.
            byte[] data = File.ReadAllBytes(tracks[track]);
            return data.Length < 36 ? -1 : BitConverter.ToInt32(data, 32) / 75d;
        }

        public static int BASS_CD_StreamCreate(int drive, int track, BASSFlag flags)
        {
            double seconds = BASS_CD_GetTrackLength(drive, track);
            if (seconds < 0)
            {
                return 0;
            }
            return Bass.CreateStream(Tracks(drive)[track], (long)(seconds * Bass.BytesPerSecond));
        }
    }
}

namespace Un4seen.Bass.AddOn.Ape
{
    public static class BassApe
    {
        public static int BASS_APE_StreamCreateFile(string file, long offset, long length, BASSFlag flags)
        {
            return Bass.CreateFileStream(file);
        }
    }
}

namespace Un4seen.Bass.AddOn.Flac
{
    using System;

    public static class BassFlac
    {
        public static int BASS_FLAC_StreamCreateFile(string file, long offset, long length, BASSFlag flags)
        {
            return Bass.CreateFileStream(file);
        }

        public static int BASS_FLAC_StreamCreateURL(string url, int offset, BASSFlag flags, DOWNLOADPROC proc, IntPtr user)
        {
            return Bass.CreateStream(url, 0);
        }
    }
}

namespace Un4seen.Bass.AddOn.Midi
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>A sound font given to a MIDI stream: its handle, preset (-1: all) and bank.</summary>
    public struct BASS_MIDI_FONT
    {
        public int font;
        public int preset;
        public int bank;

        public BASS_MIDI_FONT(int font, int preset, int bank)
        {
            this.font = font;
            this.preset = preset;
            this.bank = bank;
        }
    }

    public static class BassMidi
    {
        private static readonly HashSet<int> fonts = new HashSet<int>();

        /// <summary>A MIDI file's length is not read here, so the stream plays until stopped.</summary>
        public static int BASS_MIDI_StreamCreateFile(string file, long offset, long length, BASSFlag flags, int freq)
        {
            return File.Exists(file) ? Bass.CreateStream(file, 0) : 0;
        }

        public static int BASS_MIDI_StreamCreateURL(string url, int offset, BASSFlag flags, DOWNLOADPROC proc, IntPtr user, int freq)
        {
            return Bass.CreateStream(url, 0);
        }

        /// <summary>Opens a sound font file; 0 when it is not there.</summary>
        public static int BASS_MIDI_FontInit(string file)
        {
            if (!File.Exists(file))
            {
                return 0;
            }
            int handle = Bass.NextHandle();
            fonts.Add(handle);
            return handle;
        }

        public static bool BASS_MIDI_StreamSetFonts(int handle, BASS_MIDI_FONT[] fonts, int count)
        {
            if (!Bass.IsChannel(handle) || fonts == null || count > fonts.Length)
            {
                return false;
            }
            for (int i = 0; i < count; i++)
            {
                if (!BassMidi.fonts.Contains(fonts[i].font))
                {
                    return false;
                }
            }
            return true;
        }
    }
}

namespace Un4seen.Bass.AddOn.Fx
{
    /// <summary>The program only imports this namespace; no member is called.</summary>
    public static class BassFx
    {
    }
}
