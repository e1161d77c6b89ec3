// Stand-in for Microsoft.UpdateServices.Administration: the update server and its configuration.
// See AdminProxy.cs for how the stand-in keeps its data.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.UpdateServices.Administration
{
    public interface IUpdateServer
    {
        string Name { get; }
        Version Version { get; }
        IUpdateServerConfiguration GetConfiguration();
        ComputerTargetGroupCollection GetComputerTargetGroups();
        IComputerTargetGroup GetComputerTargetGroup(Guid id);
        ComputerTargetCollection GetComputerTargets(ComputerTargetScope searchScope);
        int GetComputerTargetCount();
        UpdateCollection GetUpdates();
        UpdateCollection GetUpdates(UpdateScope searchScope);
        IUpdate GetUpdate(UpdateRevisionId id);
        void DeleteUpdate(Guid updateId);
        IPublisher GetPublisher(string sdpFile, bool signCertWithoutTimeStamp);
    }

    public interface IUpdateServerConfiguration
    {
        Guid ServerId { get; }
        string ServerString { get; }
        TargetingMode TargetingMode { get; }
        int ProxyServerPort { get; }
        /// <summary>Largest package that may be published, in megabytes.</summary>
        int LocalPublishingMaxCabSize { get; }
        /// <summary>Has the server make its own self-signed publishing certificate (kept on Save).</summary>
        void SetSigningCertificate();
        /// <summary>Uses the certificate with private key from a PFX file (kept on Save).</summary>
        void SetSigningCertificate(string pfxFile, string pfxPassword);
        void Save();
    }

    public enum TargetingMode
    {
        Server,
        Client,
    }

    internal sealed class UpdateServer : IUpdateServer
    {
        private readonly ServerStore store;

        internal UpdateServer(ServerStore store) => this.store = store;

        public string Name => store.Name;
        /// <summary>
        /// Here this is the value written when the data folder was first seeded, not the version of
        /// any installed server.
        /// </summary>
        public Version Version => Version.Parse((string)store.Load(ServerStore.ServerFile).Attribute("Version"));

        public IUpdateServerConfiguration GetConfiguration() => new UpdateServerConfiguration(store);

        public ComputerTargetGroupCollection GetComputerTargetGroups() => new ComputerTargetGroupCollection(store.Groups());

        public IComputerTargetGroup GetComputerTargetGroup(Guid id) => store.Groups().FirstOrDefault(g => g.Id == id);

        /// <summary>There are no downstream servers, so the scope changes nothing.</summary>
        public ComputerTargetCollection GetComputerTargets(ComputerTargetScope searchScope) => new ComputerTargetCollection(store.Computers());

        public int GetComputerTargetCount() => store.Computers().Count();

        public UpdateCollection GetUpdates() => GetUpdates(new UpdateScope());

        /// <summary>The latest revision of each update from the scope's sources.</summary>
        public UpdateCollection GetUpdates(UpdateScope searchScope)
            => new UpdateCollection(store.Updates().Where(u => u.IsLatestRevision && ((searchScope?.UpdateSources ?? UpdateSources.All) & u.Source) != 0));

        public IUpdate GetUpdate(UpdateRevisionId id)
        {
            if (id == null) throw new ArgumentNullException(nameof(id));
            var revisions = store.Updates().Where(u => u.Id.UpdateId == id.UpdateId);
            return (id.RevisionNumber == 0 ? revisions.FirstOrDefault(u => u.IsLatestRevision) : revisions.FirstOrDefault(u => u.Id.RevisionNumber == id.RevisionNumber))
                ?? throw new WsusObjectNotFoundException($"Update {id} not found on {Name}");
        }

        /// <summary>Removes every revision with its approvals, metadata and content.</summary>
        public void DeleteUpdate(Guid updateId)
        {
            var revisions = store.Updates().Where(u => u.Id.UpdateId == updateId).ToList();
            if (revisions.Count == 0) throw new WsusObjectNotFoundException($"Update {updateId} not found on {Name}");
            store.Edit(ServerStore.ApprovalsFile, r => r.Elements("Approval").Where(a => (Guid)a.Attribute("Update") == updateId).Remove());
            store.Edit(ServerStore.UpdatesFile, r => r.Elements("Update").Where(u => (Guid)u.Attribute("Id") == updateId).Remove());
            foreach (var revision in revisions) File.Delete(store.PathOf(revision.SdpFile));
            var content = store.PathOf(Path.Combine(Update.ContentFolder, updateId.ToString()));
            if (Directory.Exists(content)) Directory.Delete(content, true);
        }

        public IPublisher GetPublisher(string sdpFile, bool signCertWithoutTimeStamp) => new Publisher(store, sdpFile);
    }

    internal sealed class UpdateServerConfiguration : IUpdateServerConfiguration
    {
        private readonly ServerStore store;
        private readonly XElement server;
        private byte[] pendingCertificate, pendingKey;
        private string pendingExtension, pendingThumbprint;

        internal UpdateServerConfiguration(ServerStore store)
        {
            this.store = store;
            server = store.Load(ServerStore.ServerFile);
        }

        public Guid ServerId => (Guid)server.Attribute("Id");
        public string ServerString => $"{store.Name}:{store.Port}";
        public TargetingMode TargetingMode => (TargetingMode)Enum.Parse(typeof(TargetingMode), (string)server.Attribute("TargetingMode"));
        public int ProxyServerPort => (int)server.Attribute("ProxyServerPort");
        public int LocalPublishingMaxCabSize => (int)server.Attribute("LocalPublishingMaxCabSize");

        public void SetSigningCertificate()
        {
            using (var rsa = new RSACryptoServiceProvider(2048))
            {
                pendingCertificate = SelfSigned(rsa, "CN=WSUS Publishers Self-signed", DateTime.UtcNow);
                pendingKey = Encoding.UTF8.GetBytes(rsa.ToXmlString(true));
                pendingExtension = ".cer";
                pendingThumbprint = new X509Certificate2(pendingCertificate).Thumbprint;
            }
        }

        public void SetSigningCertificate(string pfxFile, string pfxPassword)
        {
            var bytes = File.ReadAllBytes(pfxFile);
            // Throws CryptographicException for a wrong password or a file that is no PFX.
            var certificate = new X509Certificate2(bytes, pfxPassword ?? "", X509KeyStorageFlags.Exportable);
            if (!certificate.HasPrivateKey) throw new ArgumentException($"{pfxFile} holds no private key", nameof(pfxFile));
            pendingCertificate = bytes;
            pendingKey = null;
            pendingExtension = ".pfx";
            pendingThumbprint = certificate.Thumbprint;
        }

        /// <summary>Keeps a certificate set since the last Save as signing.cer/.key or signing.pfx.</summary>
        public void Save()
        {
            if (pendingCertificate == null) return;
            foreach (var old in Directory.GetFiles(store.Dir, "signing.*")) File.Delete(old);
            File.WriteAllBytes(store.PathOf("signing" + pendingExtension), pendingCertificate);
            if (pendingKey != null) File.WriteAllBytes(store.PathOf("signing.key"), pendingKey);
            store.Edit(ServerStore.ServerFile, r => r.SetAttributeValue("SigningCertificate", pendingThumbprint));
            pendingCertificate = pendingKey = null;
        }

        /// <summary>DER of a self-signed X.509 v3 certificate (SHA-256 with RSA), valid 10 years.</summary>
        private static byte[] SelfSigned(RSACryptoServiceProvider rsa, string subject, DateTime now)
        {
            var key = rsa.ExportParameters(false);
            var cn = subject.Substring(3);
            var sha256Rsa = Der(0x30, Der(0x06, 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x01, 0x01, 0x0B), new byte[] { 0x05, 0x00 });
            var name = Der(0x30, Der(0x31, Der(0x30, Der(0x06, 0x55, 0x04, 0x03), Der(0x0C, Encoding.UTF8.GetBytes(cn)))));
            var validity = Der(0x30, Der(0x17, Encoding.ASCII.GetBytes(now.AddDays(-1).ToString("yyMMddHHmmss") + "Z")),
                                     Der(0x17, Encoding.ASCII.GetBytes(now.AddYears(10).ToString("yyMMddHHmmss") + "Z")));
            var publicKey = Der(0x30, Der(0x30, Der(0x06, 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x01, 0x01, 0x01), new byte[] { 0x05, 0x00 }),
                                      Der(0x03, new byte[] { 0 }, Der(0x30, DerInteger(key.Modulus), DerInteger(key.Exponent))));
            var tbs = Der(0x30, Der(0xA0, DerInteger(new byte[] { 2 })), DerInteger(Guid.NewGuid().ToByteArray()), sha256Rsa, name, validity, name, publicKey);
            var signature = rsa.SignData(tbs, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            return Der(0x30, tbs, sha256Rsa, Der(0x03, new byte[] { 0 }, signature));
        }

        private static byte[] Der(byte tag, params byte[] content) => Der(tag, new[] { content });

        private static byte[] Der(byte tag, params byte[][] parts)
        {
            var body = parts.SelectMany(p => p).ToArray();
            var n = body.Length;
            var length = n < 0x80 ? new[] { (byte)n } : n < 0x100 ? new byte[] { 0x81, (byte)n } : new byte[] { 0x82, (byte)(n >> 8), (byte)n };
            return new[] { tag }.Concat(length).Concat(body).ToArray();
        }

        private static byte[] DerInteger(byte[] unsignedBigEndian)
        {
            var digits = unsignedBigEndian.SkipWhile(b => b == 0).DefaultIfEmpty((byte)0).ToArray();
            return Der(0x02, (digits[0] & 0x80) != 0 ? new byte[] { 0 }.Concat(digits).ToArray() : digits);
        }
    }
}
