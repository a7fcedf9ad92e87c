// Stand-in for Bass.Net (namespace Un4seen.Bass), the .NET wrapper of the BASS audio library,
// which no registry serves. BASS drives the sound device; this stand-in plays no sound. It keeps
// each stream as a handle with its file or URL, length, position and state, so that play, pause,
// stop, seek and ChannelIsActive answer consistently, and the position runs with the clock while
// a stream plays. Only the members the program calls are here.
namespace Un4seen.Bass
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;

    public enum BASSInit
    {
        BASS_DEVICE_DEFAULT = 0
    }

    [Flags]
    public enum BASSFlag
    {
        BASS_DEFAULT = 0,
        BASS_STREAM_PRESCAN = 1,
        BASS_STREAM_STATUS = 2
    }

    public enum BASSAttribute
    {
        BASS_ATTRIB_TEMPO_FREQ,
        BASS_ATTRIB_VOL
    }

    public enum BASSConfig
    {
        BASS_CONFIG_GVOL_STREAM = 5
    }

    public enum BASSActive
    {
        BASS_ACTIVE_STOPPED,
        BASS_ACTIVE_PLAYING,
        BASS_ACTIVE_STALLED,
        BASS_ACTIVE_PAUSED
    }

    public enum BASSFXType
    {
        BASS_FX_DX8_PARAMEQ
    }

    public delegate void DOWNLOADPROC(IntPtr buffer, int length, IntPtr user);

    /// <summary>One band of a parametric equalizer: centre (Hz), bandwidth (semitones) and gain (dB).</summary>
    public class BASS_DX8_PARAMEQ
    {
        public float fCenter;
        public float fBandwidth;
        public float fGain;
    }

    public static class BassNet
    {
        /// <summary>The library's own registration (not the program's licence); the stand-in accepts it.</summary>
        public static void Registration(string email, string registrationKey)
        {
        }
    }

    public static class Bass
    {
        /// <summary>Every stream is taken as 44.1 kHz, 16-bit stereo: 176400 bytes a second.</summary>
        internal const double BytesPerSecond = 44100 * 2 * 2;

        private static bool initialized;
        private static int lastHandle;
        private static readonly Dictionary<int, Channel> channels = new Dictionary<int, Channel>();
        private static readonly Dictionary<int, int> effectOwners = new Dictionary<int, int>();
        private static readonly Dictionary<BASSConfig, int> config = new Dictionary<BASSConfig, int>();

        private enum State { Stopped, Playing, Paused }

        private sealed class Channel
        {
            public string Source;
            public long Length; // bytes; 0 when unknown (a URL, or a format whose length is not read)
            public State State;
            public long Offset; // position when the clock was last started or stopped
            public readonly Stopwatch Clock = new Stopwatch();
            public readonly Dictionary<BASSAttribute, float> Attributes = new Dictionary<BASSAttribute, float>();
            public readonly Dictionary<int, BASS_DX8_PARAMEQ> Effects = new Dictionary<int, BASS_DX8_PARAMEQ>();

            public long Position
            {
                get
                {
                    long position = Offset + (long)(Clock.Elapsed.TotalSeconds * BytesPerSecond);
                    return Length > 0 ? Math.Min(position, Length) : position;
                }
            }

            public bool Ended
            {
                get { return Length > 0 && Position >= Length; }
            }
        }

        internal static int NextHandle()
        {
            return ++lastHandle;
        }

        /// <summary>Opens a stream on a source; 0 when the device is not initialized.</summary>
        internal static int CreateStream(string source, long length)
        {
            if (!initialized || string.IsNullOrEmpty(source))
            {
                return 0;
            }
            int handle = NextHandle();
            channels[handle] = new Channel { Source = source, Length = length };
            return handle;
        }

        /// <summary>Opens a local file; its length comes from TagLibSharp. 0 when it is missing or not audio.</summary>
        internal static int CreateFileStream(string file)
        {
            if (!File.Exists(file))
            {
                return 0;
            }
            try
            {
                using (TagLib.File audio = TagLib.File.Create(file))
                {
                    return CreateStream(file, (long)(audio.Properties.Duration.TotalSeconds * BytesPerSecond));
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        internal static string GetSource(int handle)
        {
            Channel channel;
            return channels.TryGetValue(handle, out channel) ? channel.Source : null;
        }

        internal static bool IsChannel(int handle)
        {
            return channels.ContainsKey(handle);
        }

        public static bool BASS_Init(int device, int freq, BASSInit flags, IntPtr win)
        {
            if (initialized)
            {
                return false;
            }
            initialized = true;
            return true;
        }

        /// <summary>Keeps a setting, such as the volume of every stream (0 to 10000).</summary>
        public static bool BASS_SetConfig(BASSConfig option, int newvalue)
        {
            config[option] = newvalue;
            return true;
        }

        /// <summary>Frees the device and every stream on it.</summary>
        public static bool BASS_Free()
        {
            if (!initialized)
            {
                return false;
            }
            channels.Clear();
            effectOwners.Clear();
            initialized = false;
            return true;
        }

        /// <summary>A new handle for a plugin file; 0 when the file is not there.</summary>
        public static int BASS_PluginLoad(string file)
        {
            if (!File.Exists(file))
            {
                return 0;
            }
            return NextHandle();
        }

        public static int BASS_StreamCreateFile(string file, long offset, long length, BASSFlag flags)
        {
            return CreateFileStream(file);
        }

        /// <summary>A URL stream is not downloaded; its length is unknown, so it plays until stopped.</summary>
        public static int BASS_StreamCreateURL(string url, int offset, BASSFlag flags, DOWNLOADPROC proc, IntPtr user)
        {
            return CreateStream(url, 0);
        }

        public static bool BASS_StreamFree(int handle)
        {
            Channel channel;
            if (!channels.TryGetValue(handle, out channel))
            {
                return false;
            }
            foreach (int fx in channel.Effects.Keys)
            {
                effectOwners.Remove(fx);
            }
            return channels.Remove(handle);
        }

        /// <summary>Starts or resumes; from the start when restart is set or the stream has ended.</summary>
        public static bool BASS_ChannelPlay(int handle, bool restart)
        {
            Channel channel;
            if (!channels.TryGetValue(handle, out channel))
            {
                return false;
            }
            if (restart || channel.Ended)
            {
                channel.Offset = 0;
            }
            else
            {
                channel.Offset = channel.Position;
            }
            channel.Clock.Restart();
            channel.State = State.Playing;
            return true;
        }

        public static bool BASS_ChannelPause(int handle)
        {
            Channel channel;
            if (!channels.TryGetValue(handle, out channel) || channel.State != State.Playing || channel.Ended)
            {
                return false;
            }
            Hold(channel, State.Paused);
            return true;
        }

        /// <summary>Stops the channel; the position stays where it was.</summary>
        public static bool BASS_ChannelStop(int handle)
        {
            Channel channel;
            if (!channels.TryGetValue(handle, out channel))
            {
                return false;
            }
            Hold(channel, State.Stopped);
            return true;
        }

        /// <summary>Stops the output: every channel on the device stops.</summary>
        public static bool BASS_Stop()
        {
            if (!initialized)
            {
                return false;
            }
            foreach (Channel channel in channels.Values)
            {
                Hold(channel, State.Stopped);
            }
            return true;
        }

        private static void Hold(Channel channel, State state)
        {
            channel.Offset = channel.Position;
            channel.Clock.Reset();
            channel.State = state;
        }

        public static BASSActive BASS_ChannelIsActive(int handle)
        {
            Channel channel;
            if (!channels.TryGetValue(handle, out channel))
            {
                return BASSActive.BASS_ACTIVE_STOPPED;
            }
            switch (channel.State)
            {
                case State.Playing:
                    return channel.Ended ? BASSActive.BASS_ACTIVE_STOPPED : BASSActive.BASS_ACTIVE_PLAYING;
                case State.Paused:
                    return BASSActive.BASS_ACTIVE_PAUSED;
                default:
                    return BASSActive.BASS_ACTIVE_STOPPED;
            }
        }

        /// <summary>Position in bytes; -1 for an unknown handle.</summary>
        public static long BASS_ChannelGetPosition(int handle)
        {
            Channel channel;
            return channels.TryGetValue(handle, out channel) ? channel.Position : -1;
        }

        /// <summary>Length in bytes (0 when unknown); -1 for an unknown handle.</summary>
        public static long BASS_ChannelGetLength(int handle)
        {
            Channel channel;
            return channels.TryGetValue(handle, out channel) ? channel.Length : -1;
        }

        public static bool BASS_ChannelSetPosition(int handle, long position)
        {
            Channel channel;
            if (!channels.TryGetValue(handle, out channel) || position < 0 || (channel.Length > 0 && position > channel.Length))
            {
                return false;
            }
            channel.Offset = position;
            if (channel.Clock.IsRunning)
            {
                channel.Clock.Restart();
            }
            return true;
        }

        public static double BASS_ChannelBytes2Seconds(int handle, long position)
        {
            if (!channels.ContainsKey(handle) || position < 0)
            {
                return -1;
            }
            return position / BytesPerSecond;
        }

        public static bool BASS_ChannelSetAttribute(int handle, BASSAttribute attrib, float value)
        {
            Channel channel;
            if (!channels.TryGetValue(handle, out channel))
            {
                return false;
            }
            channel.Attributes[attrib] = value;
            return true;
        }

        /// <summary>Adds an effect to a channel and returns its handle; 0 for an unknown channel.</summary>
        public static int BASS_ChannelSetFX(int handle, BASSFXType type, int priority)
        {
            Channel channel;
            if (!channels.TryGetValue(handle, out channel))
            {
                return 0;
            }
            int fx = NextHandle();
            channel.Effects[fx] = new BASS_DX8_PARAMEQ();
            effectOwners[fx] = handle;
            return fx;
        }

        /// <summary>Keeps a copy of the band's values, as the caller reuses its object.</summary>
        public static bool BASS_FXSetParameters(int handle, BASS_DX8_PARAMEQ parameters)
        {
            int owner;
            if (parameters == null || !effectOwners.TryGetValue(handle, out owner))
            {
                return false;
            }
            channels[owner].Effects[handle] = new BASS_DX8_PARAMEQ { fCenter = parameters.fCenter, fBandwidth = parameters.fBandwidth, fGain = parameters.fGain };
            return true;
        }
    }
}
