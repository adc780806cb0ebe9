/*
 * One piece of page content, in English and Arabic, with its kind, its sort position and simple
 * text styling such as bold, underline and font colour.
 */
namespace teltaRo.Core.CommonBusiness.Contract.Dto
{
    public enum ContentType
    {
        Text,
        CardText,
        Image,
        Heading,
        File,
        Link,
        Button,
        Table,
        TableHeading
    }

    public class ContentDto
    {
        public int Id { get; set; }
        public string ContentEn { get; set; }
        public string ContentAr { get; set; }
        public ContentType Type { get; set; }
        /// <summary>
        /// The sort position is only carried as data; nothing in this type orders by it.
        /// </summary>
        public int SortOrder { get; set; }
        public bool Bold { get; set; }
        public bool Underline { get; set; }
        public string FontColor { get; set; }
    }
}
