// Stand-in for iTextSharp 5 (iTextSharp.text.pdf.security: IExternalSignature,
// X509Certificate2Signature, MakeSignature, CryptoStandard), which no registry serves here.
// The CAdES detached CMS is built with BouncyCastle; the signature value comes from
// IExternalSignature.Sign, that is from the certificate's own private key.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Ess;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using AttributeTable = Org.BouncyCastle.Asn1.Cms.AttributeTable;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509.Store;
using BcX509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace iTextSharp.text.pdf.security
{
    public enum CryptoStandard { CADES }

    public interface IExternalSignature
    {
        string GetHashAlgorithm();
        string GetEncryptionAlgorithm();
        byte[] Sign(byte[] message);
    }

    public class X509Certificate2Signature : IExternalSignature
    {
        private readonly X509Certificate2 certificado;
        private readonly string hash;

        public X509Certificate2Signature(X509Certificate2 certificate, string hashAlgorithm)
        {
            certificado = certificate;
            hash = hashAlgorithm.Replace("-", "").ToUpperInvariant();
        }

        public string GetHashAlgorithm() { return hash; }
        /// <summary>
        /// iTextSharp's constructor rejects a certificate without a private key and takes RSA or
        /// DSA from the key. This stub checks nothing and always reports RSA.
        /// </summary>
        public string GetEncryptionAlgorithm() { return "RSA"; }

        public byte[] Sign(byte[] message)
        {
            var rsa = certificado.GetRSAPrivateKey() ?? (RSA)certificado.PrivateKey;
            return rsa.SignData(message, new HashAlgorithmName(hash), RSASignaturePadding.Pkcs1);
        }
    }

    public static class MakeSignature
    {
        /// <summary>
        /// crlList, ocspClient, tsaClient and sigtype are ignored here. So no CRL, OCSP response or
        /// timestamp goes into the CMS, as iTextSharp would add them when they are given.
        /// </summary>
        public static void SignDetached(PdfSignatureAppearance sap, IExternalSignature externalSignature, ICollection<BcX509Certificate> chain,
            object crlList, object ocspClient, object tsaClient, int estimatedSize, CryptoStandard sigtype)
        {
            var cert = chain.First();
            var cn = cert.SubjectDN.GetValueList(X509Name.CN);
            sap.PreClose(estimatedSize == 0 ? 8192 : estimatedSize, "/ETSI.CAdES.detached", cn.Count > 0 ? cn[0].ToString() : null);

            var ess = new SigningCertificateV2(new[] { new EssCertIDv2(DigestUtilities.CalculateDigest("SHA-256", cert.GetEncoded())) });
            var fixos = new AttributeTable(new Asn1EncodableVector(
                new Org.BouncyCastle.Asn1.Cms.Attribute(PkcsObjectIdentifiers.IdAASigningCertificateV2, new DerSet(ess))));
            var gerador = new CmsSignedDataGenerator();
            gerador.AddSignerInfoGenerator(new SignerInfoGeneratorBuilder()
                .WithSignedAttributeGenerator(new AtributosCades(fixos))
                .Build(new FabricaExterna(externalSignature), cert));
            gerador.AddCertificates(X509StoreFactory.Create("Certificate/Collection", new X509CollectionStoreParameters(chain.ToList())));
            var cms = gerador.Generate(new CmsProcessableByteArray(sap.GetRangeStream()), false);
            sap.Close(cms.ContentInfo.GetEncoded(Asn1Encodable.Der));
        }

        // CAdES signed attributes: content-type, message-digest and signing-certificate-v2
        // (no signing-time, which PAdES leaves to /M).
        private class AtributosCades : CmsAttributeTableGenerator
        {
            private readonly AttributeTable fixos;
            public AtributosCades(AttributeTable fixos) { this.fixos = fixos; }
            public AttributeTable GetAttributes(IDictionary parameters)
            {
                return fixos
                    .Add(CmsAttributes.ContentType, (DerObjectIdentifier)parameters[CmsAttributeTableParameter.ContentType])
                    .Add(CmsAttributes.MessageDigest, new DerOctetString((byte[])parameters[CmsAttributeTableParameter.Digest]));
            }
        }

        // Hands the DER of the signed attributes to IExternalSignature.Sign.
        private class FabricaExterna : ISignatureFactory
        {
            private readonly IExternalSignature externa;
            public FabricaExterna(IExternalSignature externa) { this.externa = externa; }
            // The program signs with "SHA256" only.
            public object AlgorithmDetails
            {
                get { return new AlgorithmIdentifier(PkcsObjectIdentifiers.Sha256WithRsaEncryption, DerNull.Instance); }
            }
            public IStreamCalculator CreateCalculator() { return new Calculadora(externa); }
        }

        private class Calculadora : IStreamCalculator
        {
            private readonly IExternalSignature externa;
            private readonly MemoryStream dados = new MemoryStream();
            public Calculadora(IExternalSignature externa) { this.externa = externa; }
            public Stream Stream { get { return dados; } }
            public object GetResult() { return new SimpleBlockResult(externa.Sign(dados.ToArray())); }
        }
    }
}
