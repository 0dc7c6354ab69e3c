/*
 * Resolves parts by type, optionally under a named contract.
 */
namespace Lorsalix.App.Common
{
    public interface IObjectComposer
    {
        T Get<T>() where T : class;
        T Get<T>(string contractName) where T : class;
    }
}
