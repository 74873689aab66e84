/*
 * Renders a short HTML paragraph for an mRegistro model, tied by the assembly attribute to the
 * Login registration view path. ExecuteAsync writes fixed markup and model values strictly in page
 * order, wrapping each chunk in a BeginContext/EndContext pair.
 */
#pragma warning disable 1591
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Views_Login_Registrar), @"mvc.1.0.view", @"/Views/Login/Registrar.cshtml")]

namespace AspNetCore
{
    #line hidden
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.Extensions.Configuration;
    using Microsoft.AspNetCore.Authentication;
    using Microsoft.Net.Http.Headers;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using OxygenApi;

    /// <summary>
    /// The SHA1 checksums identify the view source and the shared imports file that this class
    /// matches.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"052753ccb37b8a420fcb1f2a8e5d3b1795a9540a", @"/Views/Login/Registrar.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"55e3dceb59f343cbf6cc4f458b612f32e9c2dc90", @"/Views/_ViewImports.cshtml")]
    public class Views_Login_Registrar : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<OxygenApi.Models.mRegistro>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Arguments are the chunk's offset and length in the view source and whether it is
            // literal markup; 63 plus 14 ends at 77.
            BeginContext(63, 14, true);
            // Literal markup is written as is, without HTML encoding.
            WriteLiteral("\r\n<p>\r\n    Hola ");
            EndContext();
            BeginContext(78, 12, false);
            // Write HTML-encodes the value, and the null-conditional yields nothing instead of
            // throwing when no model was passed.
            Write(Model?.Email);
            EndContext();
            BeginContext(90, 18, true);
            WriteLiteral("\r\n    <br/>\r\n    Clave ");
            EndContext();
            BeginContext(109, 14, false);
            Write(Model?.Password);
            EndContext();
            BeginContext(123, 29, true);
            WriteLiteral("\r\n    <br/>\r\n    Codigo Activacion ");
            EndContext();
            BeginContext(153, 23, false);
            EndContext();
            BeginContext(176, 29, true);
            WriteLiteral("\r\n    <br/>\r\n    Fecha Registro ");
            EndContext();
            BeginContext(206, 21, false);
            EndContext();
            BeginContext(227, 10, true);
            WriteLiteral("\r\n</p>\r\n");
            EndContext();
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
