/*
 * Data-contract types for a lyrics lookup response. Lrc holds a count, a code and an array of
 * LrcResult entries, and each entry carries numeric ids plus lyric text and a song title. The
 * members set no Name, so their names as written are the serialized keys.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TelriVex
{
    [DataContract]
    public class Lrc
    {
        private int _count;
        private int _code;
        private LrcResult[] _result;

        [DataMember]
        public int count
        {
            set { _count = value; }
            get { return _count; }
        }
        [DataMember]
        public int code
        {
            set { _code = value; }
            get { return _code; }
        }
        /// <summary>
        /// Stays null when the payload has no result member, and nothing here ties its length to
        /// count.
        /// </summary>
        [DataMember]
        public LrcResult[] result
        {
            set { _result = value; }
            get { return _result; }
        }
    }

    [DataContract]
    public class LrcResult
    {
        private int _aid;
        private int _artist_id;
        private int _sid;
        private string _lrc;
        private string _song;

        [DataMember]
        public int aid
        {
            set { _aid = value; }
            get { return _aid; }
        }
        [DataMember]
        public int artist_id
        {
            set { _artist_id = value; }
            get { return _artist_id; }
        }
        [DataMember]
        public int sid
        {
            set { _sid = value; }
            get { return _sid; }
        }
        [DataMember]
        public string lrc
        {
            // Holds the lyric text as one unparsed string.
            set { _lrc = value; }
            get { return _lrc; }
        }
        [DataMember]
        public string song
        {
            set { _song = value; }
            get { return _song; }
        }
    }
}
