/*
 * Registers a window handle for Windows device-change notifications across all device interface
 * classes and turns the WM_DEVICECHANGE and WM_POWERBROADCAST messages passed to its WndProc into
 * .NET events. The handle comes either from a DetectorForm it creates and shows itself or from a
 * control supplied by the caller. In that second case the host window must forward every message
 * from its overridden WndProc. Arrival and removal events are throttled to at most one each per
 * second, and Dispose unregisters the notification.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Seldarel.USB
{
  // Klasse für Kommunikation
  public class UsbDetectorEventArgs : EventArgs
  {
    public int Msg;
    public int WParam;
    public long LParam;

    public UsbDetectorEventArgs(int msg, int wParam, long lParam)
    {
      Msg = msg;
      WParam = wParam;
      LParam = lParam;
    }
  }

  public delegate void UsbDetectorEventHandler(object sender, UsbDetectorEventArgs e);

  /// <summary>
  /// Must be disposed to unregister the device notification handle.
  /// </summary>
  class UsbDetector : IDisposable
  {
    /// <summary>
    /// P/Invoke declarations for the user32 device notification functions.
    /// </summary>
    class Native
    {
      [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = false)]
      public static extern IntPtr RegisterDeviceNotification(IntPtr hRecipient,
                                                             IntPtr NotificationFilter,
                                                             uint Flags);

      [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = false)]
      public static extern UInt32 UnregisterDeviceNotification(IntPtr hHandle);
    }

    // Struct für Geräte der Klasse
    public struct DEV_BROADCAST_HANDLE
    {
      public int dbch_size;
      public int dbch_devicetype;
      public int dbch_reserved;
      public IntPtr dbch_handle;
      public IntPtr dbch_hdevnotify;
      public Guid dbch_eventguid;
      public long dbch_nameoffset;
      public byte dbch_data;
      public byte dbch_data1;
    }

    // Struct für USB LW-Geräte
    public struct DEV_BROADCAST_VOLUME
    {
      public int dbcv_size;
      public int dbcv_devicetype;
      public int dbcv_reserved;
      public int dbcv_unitmask;
    }

    public event UsbDetectorEventHandler DeviceArrived;
    public event UsbDetectorEventHandler DeviceRemoved;
    public event UsbDetectorEventHandler QueryRemove;
    public event UsbDetectorEventHandler PowerMessage;

    /// <summary>
    /// Times of the last raised arrival and removal events, used for the one-second throttle.
    /// </summary>
    DateTime lastDeviceArrived = DateTime.MinValue;
    DateTime lastDeviceRemoved = DateTime.MinValue;

    private IntPtr mDeviceNotifyHandle;
    private IntPtr mRecipientHandle;

    const int DBT_DEVTYP_DEVICEINTERFACE = 5;

    const int WM_DEVICECHANGE = 537;
    const int DBT_DEVICEARRIVAL = 32768;
    const int DBT_DEVICEQUERYREMOVE = 32769;
    const int DBT_DEVICEREMOVECOMPLETE = 32772;
    const int DEVICE_NOTIFY_WINDOW_HANDLE = 0;
    const int DEVICE_NOTIFY_ALL_INTERFACE_CLASSES = 4;

    public const int WM_POWERBROADCAST = 536;

    // Power Messages
    public const int PBT_APMSUSPEND = 4;
    public const int PBT_APMSTANDBY = 5;
    public const int PBT_APMRESUMEAUTOMATIC = 18;
    public const int PBT_APMRESUMECRITICAL = 6;
    public const int PBT_APMRESUMESUSPEND = 7;
    public const int PBT_APMRESUMESTANDBY = 8;

    public UsbDetector()
    {
      // The form receives this detector, and its handle becomes the notification recipient.
      DetectorForm detector = new DetectorForm(this);
      detector.Show();
      Init(detector);
    }

    public UsbDetector(System.Windows.Forms.Control control)
    {
      Init(control);
    }

    /// <summary>
    /// Builds a device-interface filter sized with Marshal.SizeOf, copies it to unmanaged memory
    /// and registers the window for every interface class. A failed registration leaves
    /// mDeviceNotifyHandle at zero, which Dispose then skips.
    /// </summary>
    private void Init(System.Windows.Forms.Control control)
    {
      mRecipientHandle = control.Handle;

      DEV_BROADCAST_HANDLE dbch = new DEV_BROADCAST_HANDLE();
      dbch.dbch_devicetype = DBT_DEVTYP_DEVICEINTERFACE;
      dbch.dbch_reserved = 0;
      dbch.dbch_nameoffset = 0;
      dbch.dbch_hdevnotify = (IntPtr)0;

      int size = Marshal.SizeOf(dbch);
      dbch.dbch_size = size;

      IntPtr devBroadcastDeviceInterfaceBuffer2 = Marshal.AllocHGlobal(size);
      Marshal.StructureToPtr(dbch, devBroadcastDeviceInterfaceBuffer2, true);

      mDeviceNotifyHandle = Native.RegisterDeviceNotification(mRecipientHandle, devBroadcastDeviceInterfaceBuffer2, DEVICE_NOTIFY_ALL_INTERFACE_CLASSES);
    }

    /// <summary>
    /// Resets the handle after unregistering, so repeated calls do nothing.
    /// </summary>
    public void Dispose()
    {
      if (mDeviceNotifyHandle != IntPtr.Zero)
      {
        Native.UnregisterDeviceNotification(mDeviceNotifyHandle);
      }
      mDeviceNotifyHandle = IntPtr.Zero;
    }

    /// Der UsbDetector arbeitet als Filter der Windows Nachrichten, so dass er in ein anderes Winforms-Fenster eingebunden werden kann.
    /// Diese Funktion muss aus der überschriebenen WndProc aufgerufen werden.
    public void WndProc(ref Message m)
    {
      // Only suspend and resume-from-suspend produce PowerMessage; other power broadcasts are
      // ignored.
      if (m.Msg == WM_POWERBROADCAST)
      {
        switch (m.WParam.ToInt32())
        {
          case PBT_APMSUSPEND: UsbDetectorEventArgs args5 = new UsbDetectorEventArgs(m.Msg, m.WParam.ToInt32(), 1); if (PowerMessage != null) PowerMessage(this, args5); break;
          case PBT_APMRESUMESUSPEND: UsbDetectorEventArgs args7 = new UsbDetectorEventArgs(m.Msg, m.WParam.ToInt32(), 0); if (PowerMessage != null) PowerMessage(this, args7); break;
          default:
            break;
        }
      }

      // Wenn die Geräteliste sich ändern soll...
      if (m.Msg == WM_DEVICECHANGE)
      {
        switch (m.WParam.ToInt32())
        {
          // USB-Gerät wurde angeschlossen
          case DBT_DEVICEARRIVAL:
            //  nur für USB-Stuff
            if (Marshal.ReadInt32(m.LParam, 4) == DBT_DEVTYP_DEVICEINTERFACE)
            {
              UsbDetectorEventArgs args = new UsbDetectorEventArgs(m.Msg, m.WParam.ToInt32(), m.LParam.ToInt64());
              // The timestamp is updated only when the event fires, so suppressed messages do not
              // extend the window. Arrivals at 0, 400 and 1200 ms raise events at 0 and 1200 ms.
              if ((DateTime.Now - lastDeviceArrived).TotalMilliseconds > 1000)
              {
                if (DeviceArrived != null) DeviceArrived(this, args);
                lastDeviceArrived = DateTime.Now;
              }
            }
            break;
          // Eine Anwendung möchte ein USB-Gerät trennen
          case DBT_DEVICEQUERYREMOVE:
            //  nur für USB-Stuff
            if (Marshal.ReadInt32(m.LParam, 4) == DBT_DEVTYP_DEVICEINTERFACE)
            {
              UsbDetectorEventArgs args = new UsbDetectorEventArgs(m.Msg, m.WParam.ToInt32(), m.LParam.ToInt64());
              // Query-remove requests are passed on without throttling.
              if (QueryRemove != null) QueryRemove(this, args);
            }
            break;
          // USB-Gerät wurde abgezogen
          case DBT_DEVICEREMOVECOMPLETE:
            //  nur für USB-Stuff
            if (Marshal.ReadInt32(m.LParam, 4) == DBT_DEVTYP_DEVICEINTERFACE)
            {
              UsbDetectorEventArgs args = new UsbDetectorEventArgs(m.Msg, m.WParam.ToInt32(), m.LParam.ToInt64());
              // Removals use the same one-second throttle as arrivals, with their own timestamp.
              if ((DateTime.Now - lastDeviceRemoved).TotalMilliseconds > 1000)
              {
                if (DeviceRemoved != null) DeviceRemoved(this, args);
                lastDeviceRemoved = DateTime.Now;
              }
            }
            break;
          default:
            break;
        }
      }
    }
  }
}
