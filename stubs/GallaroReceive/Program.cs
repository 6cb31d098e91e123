// A small working replacement for GallaroReceive.exe, the helper that finds the teacher computer on
// the network. It waits up to 30 seconds for a UDP datagram that the teacher computer sends to port
// 5188, writes the sender's address to udpip.ini beside itself and exits; with no datagram it
// writes nothing.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace DalneTo.Stubs {
    static class Program {
        const int Port = 5188;

        static void Main() {
            using (UdpClient udp = new UdpClient(Port)) {
                udp.Client.ReceiveTimeout = 30000;
                IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                try {
                    udp.Receive(ref sender);
                } catch (SocketException) {
                    return;
                }
                // FrmStart starts it by a path with backslashes, which Mono keeps as they are.
                string exe = typeof(Program).Assembly.Location.Replace('\\', '/');
                string ini = Path.Combine(Path.GetDirectoryName(exe), "udpip.ini");
                File.WriteAllText(ini, sender.Address.ToString());
            }
        }
    }
}
