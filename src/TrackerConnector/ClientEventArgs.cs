/*
 * Event arguments carrying two untyped payload objects, both set by the constructor and
 * replaceable later through Data1 and Data2.
 */
using System;

namespace TrackerConnector
{
    public class ClientEventArgs: EventArgs
    {
        private object _data1;
        private object _data2;

        public ClientEventArgs(object data1, object data2)
        {
            _data1 = data1;
            _data2 = data2;
        }

        public object Data1
        {
            set { _data1 = value; }
            get { return _data1; }
        }

        public object Data2
        {
            set { _data2 = value; }
            get { return _data2; }
        }
    };
}
