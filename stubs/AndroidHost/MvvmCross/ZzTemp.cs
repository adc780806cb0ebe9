namespace MvvmCross.Plugin.File
{
    internal interface ITemporaryE2
    {
    }
}
