/*
 * A file's raw bytes with its extension, its stored name and its original name.
 */
namespace teltaRo.Core.CommonBusiness.Contract.Dto
{
    public class FileDto
    {
        public byte[] Bytes { get; set; }
        public string Extension { get; set; }
        public string FileName { get; set; }
        public string OriginalFileName { get; set; }
    }
}
