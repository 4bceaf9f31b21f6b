// Stand-in for the framework's bundling: named style and script bundles, the tag helpers that link
// their files, and the vcp-row tag helper.
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Razor.TagHelpers;
using Microsoft.Extensions.Options;

namespace Ixtetor.Vcp.AspNetCore.Mvc.UI.Bundling
{
    public class VcpBundlingOptions
    {
        public BundleConfigurationCollection StyleBundles { get; } = new();

        public BundleConfigurationCollection ScriptBundles { get; } = new();
    }

    public class BundleConfigurationCollection : Dictionary<string, BundleConfiguration>
    {
        public BundleConfigurationCollection Configure(string bundleName, Action<BundleConfiguration> configureAction)
        {
            if (!TryGetValue(bundleName, out var bundle))
            {
                this[bundleName] = bundle = new BundleConfiguration();
            }

            configureAction(bundle);
            return this;
        }
    }

    public class BundleConfiguration
    {
        public List<string> Files { get; } = new();

        public BundleConfiguration AddFiles(params string[] files)
        {
            Files.AddRange(files);
            return this;
        }
    }

    /// <summary>
    /// Writes one tag per file of the named bundle; an unknown name writes nothing.
    /// </summary>
    public abstract class VcpBundleTagHelper : TagHelper
    {
        private readonly BundleConfigurationCollection _bundles;
        private readonly string _fileTagFormat;

        public string Name { get; set; } = string.Empty;

        protected VcpBundleTagHelper(BundleConfigurationCollection bundles, string fileTagFormat)
        {
            _bundles = bundles;
            _fileTagFormat = fileTagFormat;
        }

        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            output.SuppressOutput();
            if (_bundles.TryGetValue(Name, out var bundle))
            {
                foreach (var file in bundle.Files)
                {
                    output.PostElement.AppendHtml(string.Format(_fileTagFormat, HtmlEncoder.Default.Encode(file)));
                }
            }
        }
    }

    [HtmlTargetElement("vcp-style-bundle", TagStructure = TagStructure.WithoutEndTag)]
    public class VcpStyleBundleTagHelper : VcpBundleTagHelper
    {
        public VcpStyleBundleTagHelper(IOptions<VcpBundlingOptions> options)
            : base(options.Value.StyleBundles, "<link rel=\"stylesheet\" href=\"{0}\" />")
        {
        }
    }

    [HtmlTargetElement("vcp-script-bundle", TagStructure = TagStructure.WithoutEndTag)]
    public class VcpScriptBundleTagHelper : VcpBundleTagHelper
    {
        public VcpScriptBundleTagHelper(IOptions<VcpBundlingOptions> options)
            : base(options.Value.ScriptBundles, "<script src=\"{0}\"></script>")
        {
        }
    }
}

namespace Ixtetor.Vcp.AspNetCore.Mvc.UI.Bootstrap.Utilities
{
    [HtmlTargetElement("vcp-row")]
    public class VcpRowTagHelper : TagHelper
    {
        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            output.TagName = "div";
            output.Attributes.SetAttribute("class", "row");
        }
    }
}
