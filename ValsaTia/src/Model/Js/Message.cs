/*
 * Plain holder for a message in the Js model: an id, a position, an array of string arguments and
 * a keyed data dictionary, all read and written through matching properties.
 */
using System.Collections.Generic;

namespace ValsaTia.Model.Js
{
    public class Message
    {
        private int m_id;
        private int m_pos;
        private string[] m_args;
        private Dictionary<string, object> m_datas;

        /// <summary>
        /// args and datas start out null, so callers must assign them before reading their
        /// contents.
        /// </summary>
        public Message()
        {
        }

        public int id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public int pos
        {
            get { return m_pos; }
            set { m_pos = value; }
        }

        public string[] args
        {
            get { return m_args; }
            set { m_args = value; }
        }

        public Dictionary<string, object> datas
        {
            get { return m_datas; }
            set { m_datas = value; }
        }
    }
}
