// Stand-in for OpenNETCF.IO.Ports.SerialPort (OpenNETCF's serial port library): the framework's
// System.IO.Ports.SerialPort gives every member the program calls (PortName, Open, WriteLine,
// ReadExisting, Close, Dispose, GetPortNames).
namespace OpenNETCF.IO.Ports
{
	public class SerialPort : System.IO.Ports.SerialPort
	{
	}
}
