/*
 * Pairs a problem ID with a timestamp and has no behavior of its own.
 */
using System;
using System.Windows.Forms;

namespace TrackerConnector
{
    public class IssueItemTag
    {
        public int  ProblemID { get; set; }
        public DateTime  LastTime { get; set; }
    }
}
