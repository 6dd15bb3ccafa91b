/*
 * Immutable pass-or-fail result with an optional message; CreateValid returns true with a null
 * message, and CreateInvalid returns false with the given text.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization
{
    public class MasterDataValidationResult
    {
        /// <summary>
        /// Both properties are get-only and are assigned once in the constructor, so a result
        /// cannot be changed after it is created.
        /// </summary>
        public bool IsValid { get; }

        public string Message { get; }

        public MasterDataValidationResult(bool isValid, string message)
        {
            IsValid = isValid;
            Message = message;
        }

        public static MasterDataValidationResult CreateValid() => new MasterDataValidationResult(true, null);

        public static MasterDataValidationResult CreateInvalid(string message) => new MasterDataValidationResult(false, message);
    }
}
