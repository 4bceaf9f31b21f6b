// Stand-in for small parts of the framework: Check, JSON, localizable strings, the virtual file
// system and AutoMapper (nothing here maps objects, so AutoMapper only records what it is given).
using System.Diagnostics.CodeAnalysis;
using Ixtetor.Vcp.AutoMapper;
using Ixtetor.Vcp.Modularity;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Localization;

namespace Ixtetor.Vcp
{
    public static class Check
    {
        public static T NotNull<T>([NotNull] T? value, string parameterName)
        {
            return value ?? throw new ArgumentNullException(parameterName);
        }

        public static string NotNullOrWhiteSpace([NotNull] string? value, string parameterName)
        {
            return string.IsNullOrWhiteSpace(value)
                ? throw new ArgumentException(parameterName + " can not be null, empty or white space.", parameterName)
                : value;
        }
    }
}

namespace Ixtetor.Vcp.Json
{
    public interface IJsonSerializer
    {
        string Serialize(object? value);
    }

    public class VcpSystemTextJsonSerializer : IJsonSerializer
    {
        public string Serialize(object? value)
        {
            return System.Text.Json.JsonSerializer.Serialize(value);
        }
    }
}

namespace Ixtetor.Vcp.Localization
{
    public interface ILocalizableString
    {
        Task<string> LocalizeAsync(IStringLocalizerFactory stringLocalizerFactory);
    }

    /// <summary>
    /// A text of a localization resource; a missing name localizes to itself.
    /// </summary>
    public class LocalizableString : ILocalizableString
    {
        public Type ResourceType { get; }

        public string Name { get; }

        public LocalizableString(Type resourceType, string name)
        {
            ResourceType = resourceType;
            Name = name;
        }

        public Task<string> LocalizeAsync(IStringLocalizerFactory stringLocalizerFactory)
        {
            return Task.FromResult(stringLocalizerFactory.Create(ResourceType)[Name].Value);
        }
    }
}

namespace Ixtetor.Vcp.VirtualFileSystem
{
    public class VcpVirtualFileSystemOptions
    {
        public VirtualFileSetList FileSets { get; } = new();
    }

    public class VirtualFileSetList : List<IFileProvider>
    {
        public void AddEmbedded<T>()
        {
            Add(new EmbeddedFileProvider(typeof(T).Assembly));
        }
    }
}

namespace Ixtetor.Vcp.AutoMapper
{
    public class VcpAutoMapperModule : VcpModule
    {
    }

    public class VcpAutoMapperOptions
    {
        public Dictionary<Type, bool> Maps { get; } = new();

        public List<Type> ObjectMapperContexts { get; } = new();

        public void AddMaps<TModule>(bool validate = false)
        {
            Maps[typeof(TModule)] = validate;
        }
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class VcpAutoMapperServiceCollectionExtensions
    {
        public static IServiceCollection AddAutoMapperObjectMapper<TContext>(this IServiceCollection services)
        {
            return services.Configure<VcpAutoMapperOptions>(options => options.ObjectMapperContexts.Add(typeof(TContext)));
        }
    }
}
