/*
 * Describes one selectable language by id, code and display name.
 */
namespace teltaRo.Core.Localization
{
    public class Language
    {
        public int Id { get; set; }
        public string LangCode { get; set; }
        public string LangName { get; set; }
    }
}
