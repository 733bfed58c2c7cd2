/*
 * Resolves a service instance of any reference type T.
 */
namespace LordeTia
{
   public interface IDependencyService
    {
        T Get<T>() where T : class;
    }
}
