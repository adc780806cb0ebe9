/*
 * Contract for saving and finding a typed value under a string key.
 */
namespace teltaRo.Core.CommonBusiness.Services
{
    public interface IKeyDataService
    {
        T Find<T>(string key);

        void Save<T>(string key, T value);
    }
}
