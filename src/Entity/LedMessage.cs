/*
 * Carries one message's window, business and status text together with employee info, the target
 * VirtualWindow, an index and the time it was received. It is a data contract whose members are
 * all optional, so partial payloads still deserialize.
 */
using System;
using System.Runtime.Serialization;

namespace RenroTec.Entity
{
    [Serializable]
    [DataContract]
    public class LedMessage
    {
        public LedMessage() { }

        /// <summary>
        /// Index starts at -1 here, while the parameterless constructor leaves it at 0.
        /// </summary>
        public LedMessage(string WindowText, string BizText, string StatusText)
        {
            this.WindowText = WindowText;
            this.BizText = BizText;
            this.StatusText = StatusText;
            this.Index = -1;
        }

        [DataMember(IsRequired = false)]
        public int Index { get; set; }
        [DataMember(IsRequired = false)]
        public string WindowText { get; set; }
        [DataMember(IsRequired = false)]
        public string BizText { get; set; }
        [DataMember(IsRequired = false)]
        public string StatusText { get; set; }
        [DataMember(IsRequired = false)]
        public string EmployeeInfo { get; set; }
        [DataMember(IsRequired = false)]
        public VirtualWindow VirtualWindow { get; set; }
        [DataMember(IsRequired = false)]
        public DateTime ReceivedTime { get; set; }
    }
}
