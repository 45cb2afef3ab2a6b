// Stand-in for the translator's SOAP service (LanguageService V2, which can't be had here): answers
// Translate, Detect, GetLanguagesForTranslate and GetLanguageNames over HTTP on this machine, and
// hands the translating to Debian's apertium and its installed language pairs.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

Translator.Server.Start(args.Length > 0 ? args[0] : "http://localhost:8730/");
Console.WriteLine("Translator listening");
Thread.Sleep(Timeout.Infinite);

namespace Translator
{
    public static class Server
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace V2 = "http://api.microsofttranslator.com/V2";
        private static readonly XNamespace Arrays = "http://schemas.microsoft.com/2003/10/Serialization/Arrays";

        /// <summary>The installed apertium modes ("eng-spa"), by their pair of two-letter codes.</summary>
        private static readonly Dictionary<(string From, string To), string> modes = Apertium("-l", "").Split('\n')
            .Select(m => m.Trim()).Where(m => Regex.IsMatch(m, "^[a-z]{2,3}-[a-z]{2,3}$"))
            .ToDictionary(m => (Code(m.Split('-')[0]), Code(m.Split('-')[1])));

        /// <summary>Listens on the prefix ("http://localhost:8730/") until the process ends.</summary>
        public static HttpListener Start(string prefix)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    HttpListenerContext context = await listener.GetContextAsync();
                    _ = Task.Run(() => Answer(context));
                }
            });
            return listener;
        }

        private static void Answer(HttpListenerContext context)
        {
            XElement call = XElement.Load(context.Request.InputStream).Element(Soap + "Body").Elements().First();
            string Arg(string name) => (string)call.Element(V2 + name);
            string op = call.Name.LocalName;
            XElement reply;
            try
            {
                // appId, contentType and category are never read, so any appId is accepted and
                // text is handled as plain. The real service rejects an unknown appId and keeps
                // HTML tags when contentType is text/html. Detect here returns the source language
                // of the installed pairs whose apertium output marks the fewest unknown words with
                // '*'.
                object result = op switch
                {
                    "Translate" => Translate(Arg("text"), Arg("from"), Arg("to")),
                    "Detect" => modes.GroupBy(m => m.Key.From).OrderBy(g => Apertium(g.First().Value, Arg("text")).Count(c => c == '*')).First().Key,
                    "GetLanguagesForTranslate" => modes.Keys.SelectMany(k => new[] { k.From, k.To }).Distinct().Order().Select(Strings),
                    "GetLanguageNames" => call.Element(V2 + "languageCodes").Elements()
                        .Select(code => Strings(Translate(new CultureInfo(code.Value).EnglishName, "en", Arg("locale")))),
                    _ => throw new InvalidOperationException("No operation " + op),
                };
                reply = new XElement(V2 + (op + "Response"), new XElement(V2 + (op + "Result"), result));
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 500;
                reply = new XElement(Soap + "Fault", new XElement("faultcode", "s:Client"), new XElement("faultstring", e.Message));
            }
            context.Response.ContentType = "text/xml; charset=utf-8";
            new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap), new XElement(Soap + "Body", reply))
                .Save(context.Response.OutputStream);
            context.Response.Close();
        }

        private static XElement Strings(string value) => new XElement(Arrays + "string", value);

        private static string Translate(string text, string from, string to)
        {
            if (from == to)
                return text;
            if (!modes.TryGetValue((from, to), out string mode))
                throw new ArgumentException($"The pair {from}-{to} is not supported");
            return Apertium("-u " + mode, text).Trim();
        }

        /// <summary>Two-letter code of an ISO 639 code that apertium names its modes by.</summary>
        private static string Code(string code) => CultureInfo.GetCultures(CultureTypes.NeutralCultures)
            .FirstOrDefault(c => c.ThreeLetterISOLanguageName == code)?.TwoLetterISOLanguageName ?? code;

        private static string Apertium(string arguments, string input)
        {
            var start = new ProcessStartInfo("apertium", arguments)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardInputEncoding = new UTF8Encoding(false),
                StandardOutputEncoding = Encoding.UTF8,
            };
            using (Process apertium = Process.Start(start))
            {
                apertium.StandardInput.Write(input);
                apertium.StandardInput.Close();
                string output = apertium.StandardOutput.ReadToEnd();
                apertium.WaitForExit();
                return output;
            }
        }
    }
}
