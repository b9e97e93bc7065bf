// Stand-in for the activation server that US-Apps/Activation.cs calls. It listens on 127.0.0.1 at the
// port it is given and answers every call with a SOAP fault that refuses the activation. It never accepts.
using System;
using System.Net;
using System.Text;

namespace LicenceServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Serve(int.Parse(args[0]));
        }

        public static void Serve(int port)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Licence server stand-in on port " + port + ": refuses every activation");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                Console.WriteLine("Refused: " + context.Request.Headers["SOAPAction"]);
                byte[] fault = Encoding.UTF8.GetBytes(
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault>" +
                    "<faultcode>soap:Client</faultcode><faultstring>Activation refused</faultstring></soap:Fault></soap:Body></soap:Envelope>");
                context.Response.StatusCode = 500;
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(fault, 0, fault.Length);
                context.Response.Close();
            }
        }
    }
}
