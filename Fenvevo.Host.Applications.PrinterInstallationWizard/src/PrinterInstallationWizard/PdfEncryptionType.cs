/*
 * Kinds of PDF encryption, AES or simple, plus Unknown, numbered from zero.
 */
namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    public enum PdfEncryptionType
    {
        PdfWithAESEncryption = 0,
        PdfWithSimpleEncryption,
        Unknown
    }
}
