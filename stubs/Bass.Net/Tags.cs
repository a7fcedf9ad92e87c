// Stand-in for the Bass.Net tag reader (namespace Un4seen.Bass.AddOn.Tags), which no registry
// serves. It hands on to TagLibSharp for title, artist, album, duration and pictures.
namespace Un4seen.Bass.AddOn.Tags
{
    using System;
    using System.Collections.Generic;

    public class TagPicture
    {
        public byte[] Data;
    }

    /// <summary>The tags of a file; empty strings and no pictures where the file has none.</summary>
    public class TAG_INFO
    {
        public string title = "";
        public string artist = "";
        public string album = "";
        public double duration;
        private readonly List<TagPicture> pictures = new List<TagPicture>();

        public int PictureCount
        {
            get { return pictures.Count; }
        }

        public TagPicture PictureGet(int index)
        {
            return index >= 0 && index < pictures.Count ? pictures[index] : null;
        }

        /// <summary>Reads the file's tags into this object; false when TagLibSharp cannot read it.</summary>
        internal bool Read(string file)
        {
            try
            {
                using (TagLib.File audio = TagLib.File.Create(file))
                {
                    title = audio.Tag.Title ?? "";
                    artist = audio.Tag.FirstPerformer ?? "";
                    album = audio.Tag.Album ?? "";
                    duration = audio.Properties.Duration.TotalSeconds;
                    pictures.Clear();
                    foreach (TagLib.IPicture picture in audio.Tag.Pictures)
                    {
                        pictures.Add(new TagPicture { Data = picture.Data.Data });
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public static class BassTags
    {
        public static TAG_INFO BASS_TAG_GetFromFile(string file)
        {
            TAG_INFO tags = new TAG_INFO();
            tags.Read(file);
            return tags;
        }

        /// <summary>Reads the tags of the file a stream was opened on.</summary>
        public static bool BASS_TAG_GetFromFile(int handle, TAG_INFO tags)
        {
            string file = Bass.GetSource(handle);
            return file != null && tags != null && tags.Read(file);
        }
    }
}
