// Stand-in hosts: the server certificate of a host that answers on https. Mono's HttpListener takes an
// https port's certificate and key from ~/.config/.mono/httplistener/<port>.cer and <port>.pvk; they
// are made once with openssl (self-signed, for 127.0.0.1) and the certificate is put into the user's
// trusted roots with Mono's cert-sync, as an administrator trusts a server's own certificate, so that
// the clients check it as they would any server's.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Welrotec.PatchPublisher.Stubs.Hosts
{
    public static class TrustedCertificate
    {
        private static readonly object Gate = new object();

        public static void Install(int port)
        {
            var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener");
            var pem = Path.Combine(dir, "stand-in-hosts.pem");
            lock (Gate)
            {
                Directory.CreateDirectory(dir);
                if (!File.Exists(pem))
                {
                    var key = Path.Combine(dir, "stand-in-hosts.key");
                    do Run("openssl", $"req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=127.0.0.1 -addext subjectAltName=DNS:127.0.0.1,IP:127.0.0.1 -keyout \"{key}\" -out \"{pem}\"");
                    while (!FullLength(key));
                    Run("openssl", $"rsa -in \"{key}\" -outform PVK -pvk-none -out \"{Path.Combine(dir, "stand-in-hosts.pvk")}\"");
                    Run("cert-sync", $"--quiet --user \"{pem}\"");
                }
                var cer = Path.Combine(dir, port + ".cer");
                if (!File.Exists(cer))
                {
                    Run("openssl", $"x509 -in \"{pem}\" -outform DER -out \"{cer}\"");
                    File.Copy(Path.Combine(dir, "stand-in-hosts.pvk"), Path.Combine(dir, port + ".pvk"), true);
                }
            }
        }

        /// <summary>
        /// Whether the key's private exponent and CRT values each fill their whole length: Mono's https listener
        /// drops the handshake with a key where one is a byte short (a leading zero, about one key in eight),
        /// and its certificate store loses the private key of such a key.
        /// </summary>
        public static bool FullLength(string key)
        {
            var fields = Regex.Matches(Run("openssl", $"rsa -in \"{key}\" -text -noout"), @"(privateExponent|prime1|prime2|exponent1|exponent2|coefficient):((?:\n[ \t]+[0-9a-f:]+)+)");
            return fields.Count == 6 && fields.Cast<Match>().All(m =>
            {
                var hex = Regex.Replace(m.Groups[2].Value, @"[\s:]", "");
                if (hex.StartsWith("00")) hex = hex.Substring(2);
                return hex.Length / 2 == (m.Groups[1].Value == "privateExponent" ? 256 : 128);
            });
        }

        private static string Run(string program, string arguments)
        {
            using (var process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true }))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException($"{program} {arguments}: {error.Result}");
                return output;
            }
        }
    }
}
