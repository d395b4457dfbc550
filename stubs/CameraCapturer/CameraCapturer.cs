// Stand-in for the CameraCapturer library (a camera device, not served): no capture device is present here.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CameraCapturer
{
    public class CaptureDevice
    {
        public static IEnumerable<CaptureDevice> GetDevices() { yield break; }
    }

    public class CameraCapturer : Form
    {
        public Image Photo { get; private set; }
        public CameraCapturer(CaptureDevice Device) { }
    }
}
