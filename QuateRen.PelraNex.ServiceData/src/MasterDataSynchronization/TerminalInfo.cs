/*
 * Data contract with three terminal strings named A, B and C and a POS terminal id; all four are
 * plain strings and none is checked.
 */
using System.Runtime.Serialization;


namespace QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization
{
    [DataContract]
    public class TerminalInfo
    {
        public TerminalInfo()
        {
        }
        [DataMember]
        public string TerminalA
        {
            get;
            set;
        }
        [DataMember]
        public string TerminalB
        {
            get;
            set;
        }
        [DataMember]
        public string TerminalC
        {
            get;
            set;
        }
        /// <summary>
        /// The POS terminal id is separate from the three lettered terminals, and any of the four
        /// may be null.
        /// </summary>
        [DataMember]
        public string PosTerminalId
        {
            get;
            set;
        }
    }
}
