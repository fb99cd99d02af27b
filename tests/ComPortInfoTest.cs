/*
 * NUnit fixture with one test that calls COMPortInfo.GetCOMPortsInfo and passes unless that call
 * throws.
 */
using NUnit.Framework;
using NewCustomerApplication;
using NewCustomerApplication.Common;
	
namespace NewCustomerApplication.Common
{
    [TestFixture]
    class ComPortInfoTest
    {
        [Test]
        public void GetComportsInfo()
        {
            COMPortInfo.GetCOMPortsInfo();
        }
    }
}
