using Plugin.Extension;
using Resto.Front.Api;

namespace Plugin.Test.App.Payments
{
    /// <summary>
    /// The test module's payment system, handed to the host by RegisterPaymentSystems.
    /// </summary>
    public class TestPaymentProcessor : IPaymentProcessor
    {
        public string PaymentSystemKey => Consts.TestTypeKey;

        public string PaymentSystemName => Consts.TestTypeName;
    }
}
