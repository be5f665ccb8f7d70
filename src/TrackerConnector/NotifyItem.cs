/*
 * Holds one notification read from a "|||"-delimited string. Parse splits the text, fills nine
 * required fields by position and then up to four optional ones. EventTime rebuilds a DateTime
 * from the tick count that Parse stored. IsProblemNotify and IsNewArrival start as true until set.
 */
using System;

namespace TrackerConnector
{
    class NotifyItem
    {
        public bool IsAssignee
        {
            get;
            set;
        }

        public string ProblemCode
        {
            get;
            set;
        }

        public string ProblemID
        {
            get;
            set;
        }

        public string Title
        {
            get;
            set;
        }

        public string ProblemState
        {
            get;
            set;
        }

        public string Assignee
        {
            get;
            set;
        }

        public string EventType
        {
            get;
            set;
        }

        public string SenderName
        {
            get;
            set;
        }

        /// <summary>
        /// Only Parse sets this in the shown code; until then it is 0, so EventTime returns
        /// DateTime.MinValue.
        /// </summary>
        protected long EventTimeTicks
        {
            get;
            set;
        }

        private bool _isProblemNotify = true;

        public bool IsProblemNotify
        {
            get { return _isProblemNotify; }
            set { _isProblemNotify = value; }
        }

        public string MsgType
        {
            get;
            set;
        }

        public string Message
        {
            get;
            set;
        }

        public string Link
        {
            get;
            set;
        }
        
        public bool IsNewArrival 
        {
            get
            {
                return _isNewArrival;
            }
            set
            {
                _isNewArrival = value;
            }
        }
        
        private bool _isNewArrival = true;
        
        public DateTime EventTime
        {
            get
            {
                return new DateTime(EventTimeTicks);
            }
        }

        public bool Parse(string itemString)
        {
            string delimiter = "|||";

            // StringSplitOptions.None keeps empty tokens, so "a||||||b" gives three tokens ("a",
            // "", "b") and every field stays at its fixed index.
            string[] tokens = itemString.Split(new string[] { delimiter }, StringSplitOptions.None);

            // With fewer than nine tokens, nothing is assigned and the call reports failure.
            if (tokens.Length < 9)
            {
                return false;
            }

            // A bad bool or long token makes this return false, but fields assigned before it keep
            // their new values; if token 8 is not a number, the first eight fields are already
            // overwritten.
            try
            {
                this.IsAssignee = bool.Parse(tokens[0]);

                this.ProblemCode = tokens[1];

                this.ProblemID = tokens[2];

                this.Title = tokens[3];

                this.ProblemState = tokens[4];

                this.Assignee = tokens[5];

                this.EventType = tokens[6];

                this.SenderName = tokens[7];

                this.EventTimeTicks = long.Parse(tokens[8]);

                if (tokens.Length > 9)
                {
                    // Failures here are swallowed and Parse still returns true. With 11 tokens,
                    // IsProblemNotify and MsgType are set, then reading index 11 throws, leaving
                    // Message and Link unchanged.
                    try
                    {
                        this.IsProblemNotify = bool.Parse(tokens[9]);

                        this.MsgType = tokens[10];

                        this.Message = tokens[11];

                        this.Link = tokens[12];
                    }
                    catch
                    {
                    }
                    
                }
            }
            catch
            {
                return false;
            }
            
            return true;
        }
    }
}
