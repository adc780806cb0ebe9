/*
 * Holds a fixed in-memory list of five magazine entries, built in the constructor, and exposes it
 * through a bindable property. A command opens the chosen entry's link in the system browser. A
 * view binds its list to Magazines and passes the tapped item as the command parameter. No request
 * is made to load the entries, so changing them means editing the constructor or assigning
 * Magazines.
 */
using System.Collections.Generic;
using System.Windows.Input;
using MvvmCross.Commands;
using Xamarin.Essentials;
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.ViewModels.Common;

namespace teltaRo.Core.ViewModels.Media
{
    public class HospitalMagazineViewModel : BaseViewModel
    {
        private List<MagazineDto> _magazines;
        private MvxCommand<MagazineDto> _openMagazineCommand;

        public HospitalMagazineViewModel()
        {
            // Each entry carries the same text in TitleEn and TitleAr. Ids run 1 to 5 in the order
            // written, and the list keeps that order.
            Magazines = new List<MagazineDto>
            {
                new MagazineDto
                {
                    Id=1,
                    TitleEn= "Al-Solvizo News 2013",
                    TitleAr= "Al-Solvizo News 2013",
                    ImageUrl = "http://www.newsolvizo.example/articles_thumb/newsletterQ12013.jpg",
                    Link="http://www.newsolvizo.example/articles_pdf/Newsletter2013_Qtr1_ENG.pdf"
                },
                new MagazineDto
                {
                    Id=2,
                    TitleEn= "Al-Solvizo News September 2012",
                    TitleAr= "Al-Solvizo News September 2012",
                    ImageUrl = "http://www.newsolvizo.example/articles_thumb/newsletterQ22012.jpg",
                    Link="http://www.newsolvizo.example/articles_pdf/SolvizoNewsletter-Q2-2012-En.pdf"
                },
                new MagazineDto
                {
                    Id=3,
                    TitleEn= "Al-Solvizo News Ramadan 2012",
                    TitleAr= "Al-Solvizo News Ramadan 2012",
                    ImageUrl = "http://www.newsolvizo.example/articles_thumb/ramazan2012en.jpg",
                    Link="http://www.newsolvizo.example/articles_pdf/ramadan_2012_EN.pdf"
                },
                new MagazineDto
                {
                    Id=4,
                    TitleEn= "Al-Solvizo News Jan-March 2012",
                    TitleAr= "Al-Solvizo News Jan-March 2012",
                    ImageUrl = "http://www.newsolvizo.example/articles_thumb/spring2012newsletter.jpg",
                    Link="http://www.newsolvizo.example/articles_pdf/solvizo_spring_2010_en.pdf"
                },
                 new MagazineDto
                 {
                     Id=5,
                     TitleEn= "Al-Solvizo News 2011",
                     TitleAr= "Al-Solvizo News 2011",
                     ImageUrl = "http://www.newsolvizo.example/articles_thumb/jan2011newsletter.jpg",
                     Link="http://www.newsolvizo.example/articles_pdf/Solvizo%20Newsletter-2011-EN.pdf"
                 }
            };
        }

        public List<MagazineDto> Magazines
        {
            get => _magazines;
            // Only assigning a new list raises the change notification. Adding to or removing from
            // the existing list in place goes through no setter, so nothing is announced to
            // bindings.
            set
            {
                _magazines = value;
                RaisePropertyChanged(() => Magazines);
            }
        }


        public ICommand OpenMagazineCommand
        {
            get
            {
                // The command is created on the first read and cached, so every later read returns
                // the same instance.
                _openMagazineCommand = _openMagazineCommand ?? new MvxCommand<MagazineDto>(DoOpenMagazineCommand);
                return _openMagazineCommand;
            }
        }

        private void DoOpenMagazineCommand(MagazineDto magazine)
        {
            // The Xamarin.Essentials browser is given the entry's Link as its address. The
            // parameter must be non-null, since Link is read from it directly.
            Browser.OpenAsync(magazine.Link);
        }

    }

}
