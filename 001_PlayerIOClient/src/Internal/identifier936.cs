/*
 * Base class for a TCP client connection; subclasses handle incoming bytes and disconnect notices.
 * Setup takes an already connected socket, optionally completes a TLS handshake, then starts a
 * receive loop and flushes queued sends. On most platforms this runs through Begin/End callbacks,
 * while on the one excluded platform a background thread does blocking reads. Outgoing data is
 * queued, batched and written one write at a time, gated by isSendPaused. Every failure path ends
 * in shutdown, which tears the socket down once and reports through Disconnected.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.IO;
using UnityEngine;
using PlayerIOClient;
using System.Net.Security;
namespace PlayerIOClient.Internal
{
    abstract class RawSocketConnection : MarshalByRefObject
    {
        /// <summary>
        /// Disconnect sets this so no further reads are started while queued data drains.
        /// </summary>
        private bool wasDisconnectCalled = false;
        protected bool IsDebugEnabled = false;
        /// <summary>
        /// Kept as an int so shutdown can clear it atomically with Interlocked.Exchange; 1 means
        /// connected.
        /// </summary>
        private int isConnected = 0;
        private bool socketIsClosed = false;
        /// <summary>
        /// One 64 KiB buffer is reused for every read, so bytes passed to ReceivedBytes are valid
        /// only until that call returns and the next read begins.
        /// </summary>
        private byte[] receiveBuffer = new byte[65536];
        /// <summary>
        /// Called with each chunk read from the stream, on the reading thread or callback.
        /// Exceptions it throws are reported and do not close the connection.
        /// </summary>
        public abstract void ReceivedBytes(byte[] buffer, int start, int count);
        /// <summary>
        /// Called once when the connection shuts down; exceptions it throws are swallowed.
        /// </summary>
        public abstract void Disconnected(SocketError error, string message);
        Queue<SendInfo> sendQueue = new Queue<SendInfo>();
        /// <summary>
        /// Once this many sends are queued, the next SendBytes drops the connection instead of
        /// queueing.
        /// </summary>
        int MaxOutstandingPackets = 200;
        static RawSocketConnection()
        {
        }
        /// <summary>
        /// Queues a null marker behind all pending sends. Data already queued is written before
        /// sendFromQueue reaches the marker and shuts the connection down.
        /// </summary>
        public void Disconnect()
        {
            lock (sendQueue)
            {
                sendQueue.Enqueue(null);
                wasDisconnectCalled = true;
            }
            sendFromQueue();
        }
        protected void LogDebug(string message)
        {
        }
        protected void LogDebug(string message, Exception e)
        {
        }
        protected void LogWarn(string message, Exception e)
        {
        }
        /// <summary>
        /// True on every platform except the OSX web player, which uses blocking reads on a thread
        /// and blocking writes instead of Begin/End callbacks.
        /// </summary>
        public static bool DEVICE_NEEDS_ASYNC
        {
            get
            {
                return Application.platform != RuntimePlatform.OSXWebPlayer;
            }
        }
        static int errorCounter = 0;
        /// <summary>
        /// Reports the error on a thread pool thread so the caller is not blocked; failures while
        /// reporting are swallowed.
        /// </summary>
        void saveError(string message, Exception e)
        {
            // The counter is static, so the limit of three reports is shared by every connection
            // in the process.
            if (errorCounter++ < 3)
            {
                ThreadPool.QueueUserWorkItem(delegate
                {
                    try
                    {   
                        LogWarn(message, e);
                        string service = "PlayerIOClient.SocketLibrary";
                        var channel = PlayerIOClient.PlayerIO.GetChannel();
                        channel.WriteError(service, e.Message, Environment.MachineName, e.StackTrace, null);
                    }
                    catch { }
                });
            }
        }
        public EndPoint RemoteEndPoint
        {
            get
            {
                return remoteEndPoint;
            }
        }
        public bool IsConnected
        {
            get
            {
                // The barrier makes a value that shutdown set from another thread through
                // Interlocked.Exchange visible to this read.
                int val = isConnected;
                Thread.MemoryBarrier();
                return val != 0;
            }
        }
        Socket socket;
        Stream stream;
        EndPoint remoteEndPoint;
        /// <summary>
        /// The order of steps matters. Sends are paused until the stream is ready, initial bytes
        /// that arrived before setup reach ReceivedBytes before any read, and the socket is made
        /// blocking before it is wrapped in a NetworkStream.
        /// </summary>
        public void Setup(Socket socket, EndPoint remoteEndPoint, byte[] initialBytes, int initalBytesStart, int initialBytesCount, bool useSecureConnection)
        {
            if (IsDebugEnabled)
                LogDebug("Connection setup from " + remoteEndPoint);
            this.socket = socket;
            this.remoteEndPoint = remoteEndPoint;
            isConnected = 1;
            // Stops SendBytes from writing to the plain stream before the TLS handshake completes;
            // queued data is flushed once communication starts.
            isSendPaused = true;
            if (initialBytes != null)
            {
                try
                {
                    ReceivedBytes(initialBytes, initalBytesStart, initialBytesCount);
                }
                catch (Exception e)
                {
                    // A failure in the subclass handler is only reported, so setup continues.
                    saveError("Initial SocketConnection.ReceivedBytes ERROR: " + e.Message + ", Appdomain@ " + AppDomain.CurrentDomain.FriendlyName, e);
                }
            }
            this.socket.Blocking = true;
            this.stream = new NetworkStream(this.socket);
            SocketKeepAlive.SetKeepAlive(socket);
            socket.NoDelay = true;

            if (useSecureConnection)
            {
                try
                {
                    LogDebug("client ssl handshake started");
                    // The handshake checks the server certificate against this fixed host name,
                    // not against the remote end point.
                    string targetHost = "*.gameservice.example";
                    var ssl = new SslStream(stream, false, new RemoteCertificateValidationCallback(isValidCertificate));
                    // In the async case this method returns before the handshake ends, and
                    // authenticateAsClientComplete continues the setup.
                    if (DEVICE_NEEDS_ASYNC)
                        ssl.BeginAuthenticateAsClient(targetHost, new AsyncCallback(authenticateAsClientComplete), ssl);
                    else
                    {
                        ssl.AuthenticateAsClient(targetHost);
                        // The stream is swapped for the TLS stream only after the handshake
                        // succeeds, so all later reads and writes go through TLS.
                        stream = ssl;
                        LogDebug("client ssl handshake completed");
                        startCommunicatingWithServerPostSslHandshake();
                    }
                }
                catch (Exception e)
                {
                    shutdown(SocketError.SocketError, "client ssl handshake failed. " + e.GetType().Name + ' ' + e.Message);
                }
            }
            else startCommunicatingWithServerPostSslHandshake();
        }

        /// <summary>
        /// Accepts the server certificate only when validation reported no policy errors.
        /// </summary>
        private bool isValidCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
        	//early out if no SSL errors
            if (sslPolicyErrors == SslPolicyErrors.None)
                return true;
            return false;
        }

        /// <summary>
        /// Starts one read. In the async path receiveCallback handles the result and calls back
        /// here; in the blocking path the background thread started in
        /// startCommunicatingWithServerPostSslHandshake calls this in a loop.
        /// </summary>
        void startNextReceive()
        {
            if (IsConnected)
            {
                if (!this.wasDisconnectCalled)
                {
                    try
                    {
                        if (DEVICE_NEEDS_ASYNC)
                        {
                            this.stream.BeginRead(this.receiveBuffer, 0, this.receiveBuffer.Length, receiveCallback, null);
                        }
                        else
                        {
                            int receivedBytes = this.stream.Read(this.receiveBuffer, 0, this.receiveBuffer.Length);
                            // A zero-byte read means the peer closed the stream, so the connection
                            // is shut down.
                            if (receivedBytes == 0)
                                shutdown(SocketError.Fault, "Read returned 0.");
                            else
                                receiveFinish(receivedBytes);
                        }
                    }
                    catch (Exception err)
                    {
                        shutdown(GetSocketError(err), "Read failed. " + err.GetType().Name + ' ' + err.Message);
                    }
                }
            }
            else
            {
                shutdown(SocketError.NotConnected, "IsConnected=false in startNextReceive");
            }
        }
        void receiveCallback(IAsyncResult ar)
        {
            try
            {
                Exception err = null;
                int receivedBytes = 0;
                try
                {
                    receivedBytes = stream.EndRead(ar);
                }
                catch (Exception _e)
                {
                    err = _e;
                }

                // Defaults to NotConnected, so a read that completes after the connection was
                // marked closed is not delivered to ReceivedBytes.
                SocketError errorCode = SocketError.NotConnected;
                string errMessage = "not connected";
                if (err == null)
                {
                    if (this.IsConnected)
                    {
                        errorCode = SocketError.Success;
                        if (receivedBytes == 0)
                        {
                            errorCode = SocketError.Disconnecting;
                            errMessage = "receivedBytes == 0";
                        }
                    }
                }
                else
                {
                    errorCode = GetSocketError(err);
                    errMessage = "EndRead failed. " + err.GetType().Name + ' ' + err.Message;
                }

                if (receivedBytes == 0 || errorCode != SocketError.Success)
                {
                    shutdown(errorCode, errMessage);
                }
                else
                {
                    // The next read starts only after the subclass has handled this chunk, which
                    // keeps the shared receive buffer from being overwritten during ReceivedBytes.
                    receiveFinish(receivedBytes);
                    startNextReceive();
                }
            }
            catch (Exception err)
            {
                shutdown(GetSocketError(err), "receiveCallback failed. " + err.GetType().Name + ' ' + err.Message);
            }
        }
        private void receiveFinish(int read)
        {
            // Received bytes are counted before the handler runs; the message count is always
            // passed as 0.
            Bandwidth.Received(read, 0);
            try
            {
                this.ReceivedBytes(this.receiveBuffer, 0, read);
            }
            catch (Exception err) 
            { 
                saveError("SocketConnection.ReceivedBytes ERROR: " + err.Message + ", Appdomain: " + AppDomain.CurrentDomain.FriendlyName, err);
            }
        }
        
      
        /// <summary>
        /// Interlocked.Exchange lets only the first caller past this point, so concurrent failures
        /// from the read and write paths close the socket and raise Disconnected once.
        /// </summary>
        void shutdown(SocketError errorCode, string message)
        {
            if (Interlocked.Exchange(ref this.isConnected, 0) == 0)
            {
                return;
            }
            if (IsDebugEnabled)
                LogDebug("Connection from " + this.remoteEndPoint + " was closed. Errorcode: " + errorCode + ", message: " + message);
            if (!socketIsClosed)
            {
                // Each close step has its own try, so one failure does not skip the others.
                try
                {
                    this.stream.Close();
                }
                catch
                {
                }
                try
                {
                    this.socket.Disconnect(false);
                }
                catch
                {
                }
                try
                {
                    this.socket.Close();
                }
                catch 
                {
                }
            }
            Bandwidth.Closed();
            try { Disconnected(errorCode, message); }
            catch { }
        }

        
        public void SendBytes(byte[] bytes)
        {
            SendBytes(bytes, 0, bytes.Length);
        }
        public void SendBytes(byte[] bytes, int start, int count)
        {
            // With 200 sends already queued, this call closes the connection with IOPending and
            // drops the data.
            if (sendQueue.Count >= this.MaxOutstandingPackets)
            {
                shutdown(SocketError.IOPending, "connection was dropped because there were too many outstanding packets");
                return;
            }
            if (IsDebugEnabled)
                LogDebug("SendBytes count = " + count);

            lock (sendQueue)
            {
                sendQueue.Enqueue(new SendInfo(bytes, start, count));
            }
            // The bytes are not copied; the queued entry refers to the caller's array until it is
            // written.
            sendFromQueue();
        }
        bool isSendPaused = true;
        /// <summary>
        /// Writes at most one batch at a time. Under the lock it pauses further sends and takes
        /// queued entries up to the disconnect marker or until the batch reaches 1 MiB. The pause
        /// is lifted only after the write finishes, and that completion calls here again for the
        /// next batch.
        /// </summary>
        void sendFromQueue()
        {
            if (!IsConnected) return;
            try
            {
                List<SendInfo> sendinfos = new List<SendInfo>();
                int totalBytes = 0;
                lock (sendQueue)
                {
                    // Returns when a write is already in progress, the handshake has not finished,
                    // or nothing is queued.
                    if (isSendPaused || sendQueue.Count == 0)
                    {
                        return;
                    }
                    isSendPaused = true;      

                    // The size check runs after each entry is added, so a batch can pass 1 MiB
                    // with its last entry: two 600 KiB sends go out together as 1.2 MiB.
                    do
                    {
                        SendInfo next = sendQueue.Peek();
                        // The marker is only peeked, not dequeued, so it stays at the head until
                        // everything before it has been sent.
                        if (next == null) // this is a shut down request
                        {
                            break;
                        }
                        sendinfos.Add(sendQueue.Dequeue());
                        totalBytes += next.Count;
                    }
                    while (sendQueue.Count > 0 && totalBytes < 1024 * 1024);
                }
                SendInfo sendInfo = null;
                // A single entry is written as it is; several entries are copied into one new
                // array so they go out in one write.
                if (sendinfos.Count == 1)
                {
                    sendInfo = sendinfos[0];
                }
                else if (sendinfos.Count > 1)
                {
                    byte[] mergedBytes = new byte[totalBytes];
                    int mergeoffset = 0;
                    foreach (var i in sendinfos)
                    {
                        Buffer.BlockCopy(i.Array, i.Start, mergedBytes, mergeoffset, i.Count);
                        mergeoffset += i.Count;
                    }
                    sendInfo = new SendInfo(mergedBytes);
                }

                // No entries taken means the marker was at the head, so the disconnect requested
                // by Disconnect happens now.
                if (sendInfo == null)
                {
                    shutdown(SocketError.Disconnecting, "Disconnect");
                }
                else if (DEVICE_NEEDS_ASYNC)
                {
                    stream.BeginWrite(sendInfo.Array, sendInfo.Start, sendInfo.Count, sentCallback, sendInfo);
                }
                else
                {
                    // In the blocking path the write completes here, so sending is unpaused and
                    // the next batch is sent by recursion on this thread.
                    stream.Write(sendInfo.Array, sendInfo.Start, sendInfo.Count);
                    Bandwidth.Sent(sendInfo.Count, 0);
                    isSendPaused = false;
                    sendFromQueue();
                }
            }
            catch (Exception err)
            {
                shutdown(GetSocketError(err), "BeginWrite failed. " + err.GetType().Name + ' ' + err.Message);
            }
        }

        /// <summary>
        /// Completes an async write and counts the sent bytes. It then lifts the pause and sends
        /// the next batch, unless the connection was closed meanwhile.
        /// </summary>
        void sentCallback(IAsyncResult ar)
        {
            try
            {
                var sendInfo = (SendInfo)ar.AsyncState;
                try
                {
                    this.stream.EndWrite(ar);
                    Bandwidth.Sent(sendInfo.Count, 0);
                }
                catch (Exception err)
                {
                    shutdown(GetSocketError(err), "EndWrite failed. " + err.GetType().Name + ' ' + err.Message);
                    return;
                }
                if (IsConnected)
                {
                    isSendPaused = false;
                    sendFromQueue();
                }
            }
            catch (Exception err)
            {
                shutdown(GetSocketError(err), "error in sentCallback. " + err.GetType().Name + ' ' + err.Message);
            }
        }

        /// <summary>
        /// Creates a tracker with a one-second window on first use; a tracker assigned through the
        /// setter replaces it.
        /// </summary>
        public Bandwidth Bandwidth
        {
            get
            {
                return bandwidth ?? (bandwidth = new BandwidthFuncTime(TimeSpan.FromSeconds(1)));
            }
            set
            {
                bandwidth = value;
            }
        }
        /// <summary>
        /// Returns null when the tracker in use is not a BandwidthFuncTime, since only that type
        /// keeps snapshots.
        /// </summary>
        public BandwidthFuncTime.Snapshot GetBandwidthSnapshot()
        {
            var func = this.Bandwidth as BandwidthFuncTime;
            if (func == null) return null;
            return func.GetSnapshot();
        }
        Bandwidth bandwidth;

        /// <summary>
        /// Finishes the async TLS handshake begun in Setup and then starts communication; any
        /// handshake failure shuts the connection down.
        /// </summary>
        void authenticateAsClientComplete(IAsyncResult ar)
        {
            try
            {
                var ssl = (SslStream)ar.AsyncState;
                ssl.EndAuthenticateAsClient(ar);
                stream = ssl;
                LogDebug("client ssl handshake completed");
                startCommunicatingWithServerPostSslHandshake();
            }
            catch (Exception e)
            {
                shutdown(SocketError.SocketError, "client ssl handshake failed. " + e.GetType().Name + ' ' + e.Message);
            }
        }

        /// <summary>
        /// Returns without starting anything if shutdown has already run. Otherwise it unpauses
        /// sending, starts the receive loop and flushes sends queued during setup.
        /// </summary>
        void startCommunicatingWithServerPostSslHandshake()
        {
            if (!IsConnected) return;
            isSendPaused = false;
            if (DEVICE_NEEDS_ASYNC)
            {
                startNextReceive();
                sendFromQueue();
            }
            else
            {
                // The background thread keeps calling the blocking read until the connection
                // closes; as a background thread it does not keep the process alive.
                new Thread(delegate()
                {
                    while (IsConnected)
                    {
                        startNextReceive();
                    }
                })
                {
                    IsBackground = true
                }.Start();
                sendFromQueue();
            }
        }

        /// <summary>
        /// Returns the error code of a SocketException found on the exception or its inner
        /// exception, falling back to the generic SocketError.SocketError.
        /// </summary>
        static SocketError GetSocketError(Exception e)
        {
            var se = e as SocketException;
            if (se == null)
                se = (e.InnerException as SocketException);
            if (se == null) return SocketError.SocketError;
            return se.SocketErrorCode;
        }
    }
   
    /// <summary>
    /// Refers to a slice of a byte array to send, by reference and without copying.
    /// </summary>
    class SendInfo
    {
        public readonly byte[] Array;
        public readonly int Start;
        public readonly int Count;
        public SendInfo(byte[] bytes, int start, int count)
        {
            this.Array = bytes; this.Start = start; this.Count = count;
        }
        public SendInfo(byte[] bytes)
            : this(bytes, 0, bytes.Length)
        {
        }
    }
   
}
