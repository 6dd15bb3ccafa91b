using QuateRen.PelraNex.ServiceData.DTOs.Receipt;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    /// <summary>
    /// Aszinkron InsertReceipt hívás request objektuma.
    /// </summary>
    [Serializable]
    public class InsertReceiptRequestObject
    {
        /// <summary>
        /// Nyugtafej adatok
        /// </summary>
        public ReceiptHeadInfo ReceiptHead { get; set; }

        /// <summary>
        /// Lehetseges erteke EReceiptPrinterReceiptImagingType lista string-je(EReceiptPrinterReceiptImagingType.Original.ToString(),
        /// stb...)
        /// </summary>
        public string ReceiptImagingType { get; set; }
    }
}
