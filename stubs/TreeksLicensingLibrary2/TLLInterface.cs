// Stand-in for the TreeksLicensingLibrary2 licence library, which no registry serves.
// It stands in for a licence check, so it always refuses: MyLicense is null whatever key,
// licence file, setting or date there is.
namespace TreeksLicensingLibrary2.EasyIntegration
{
    public sealed class TLLInterface
    {
        public TLLInterface(string publicKey, string licenseFile)
        {
        }

        public TLLLicense MyLicense
        {
            get { return null; }
        }
    }

    public sealed class TLLLicense
    {
        public bool IsDemo { get; private set; }
    }
}
