namespace Awesome.Iiko.Pos.Interfaces
{
    /// <summary>
    /// The plugin's configuration.
    /// </summary>
    public interface IConfig
    {
    }

    /// <summary>
    /// The configuration of the external POS.
    /// </summary>
    public interface IExternalPosConfig
    {
    }

    /// <summary>
    /// The client of the external POS's payments.
    /// </summary>
    public interface IPaymentClient
    {
    }
}
