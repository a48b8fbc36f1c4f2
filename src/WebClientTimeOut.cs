/*
 * Makes each request this WebClient creates use TimeOut as its timeout.
 */
using System;
using System.Net;

namespace Seldarel.AlnoNex
{
  public class WebClientTimeOut : WebClient
  {
    protected override WebRequest GetWebRequest(Uri address)
    {
      WebRequest wr = base.GetWebRequest(address);
      // Set per request, so changing TimeOut affects later requests only; value is milliseconds.
      wr.Timeout = TimeOut;
      return wr;
    }

    public int TimeOut { get; set; }
  }
}
