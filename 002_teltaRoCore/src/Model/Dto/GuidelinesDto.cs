/*
 * Plain data holder pairing a guideline title with its detail text.
 */
namespace teltaRo.Core.Model.Dto
{
    public class GuidelinesDto
    {

        public string Title { get; set; }

        public string Details { get; set; }
    }
}
