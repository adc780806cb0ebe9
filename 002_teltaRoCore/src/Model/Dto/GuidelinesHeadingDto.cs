/*
 * Holds a heading title, its list of guideline entries and an expanded flag.
 */
using System.Collections.Generic;

namespace teltaRo.Core.Model.Dto
{
    public class  GuidelinesHeadingDto
    {
        public string Title  {get;set;}
        public List<GuidelinesDto> Items { get; set; }
        public bool IsExpanded { get; set; }
    }
}
