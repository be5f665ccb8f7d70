using System;

namespace TrackerConnector
{
    /// <summary>
    /// Plain holder for the outcome of the most recent operation and the scheduled next one; each
    /// property is set independently.
    /// </summary>
    public class ClientStatus
    {
        /// <summary>
        /// 最后一次操作是否成功
        /// </summary>
        public Boolean LastOperationSuccess { get; set; }
        /// <summary>
        /// 最后一次更新时间
        /// </summary>
        public DateTime LastOperationTime { get; set; }
        /// <summary>
        /// 下一次更新时间
        /// </summary>
        public DateTime NextOperationTime { get; set; }
        /// <summary>
        /// 最后一次消息
        /// </summary>
        public string LastOperationMessage { get; set; }
        /// <summary>
        /// 最后一次异常
        /// </summary>
        public Exception LastException { get; set; }
    }
}
