/*
 * Keeps a stack of equal-sized byte arrays that callers take with CheckoutBuffer and hand back
 * with ReturnBuffer, counting every checkout, checkin and array allocated. The constructor fills
 * the stack up front, and when it runs dry a checkout allocates growSize more arrays before
 * popping one. Status and IsBalanced read those counters to show whether every buffer has come
 * home.
 */
using System;
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	class PoolAndGuard
	{
		#region Logger
		
		void logDebug(string message)
		{
		}
		void logDebug(string message, Exception e) 
		{ 
		}
		
		#endregion
		
		
		
		bool isDebugEnabled;
		string id = Guid.NewGuid().ToString();


		public string Status { 
			get {
				lock(this) {
					return id + "   -> Created: " + buffersCreated + ", BuffersHome: " + bufferStack.Count + ",  Checkouts: " + checkout + ", Checkins: " + checkin; 
				}
			} 
		}
		
		/// <summary>
		/// Example: with 10 created, 7 on the stack, 5 checkouts and 2 checkins, this is false
		/// until the three outstanding buffers are returned.
		/// </summary>
		public bool IsBalanced { 
			get { 
				// Are we balanced? Is everything checked out again?
				return buffersCreated == bufferStack.Count && checkout==checkin;
			} 
		}
		
		int buffersCreated;
		readonly int growSize;
		readonly int bytesPerBuffer;
		int checkout;
		int checkin;
		Stack<byte[]> bufferStack = new Stack<byte[]>();
		
		
		public PoolAndGuard(int bytesPerBuffer, int bufferCount, int growSize, string id)
			: this(bytesPerBuffer, bufferCount, growSize)
		{
			this.id = id;
		}
		
		public PoolAndGuard(int bytesPerBuffer, int bufferCount, int growSize) {
			this.growSize = growSize;
			this.bytesPerBuffer = bytesPerBuffer;
			if(isDebugEnabled) logDebug(id + " Initial allocation of " + bufferCount + " buffers of size " + bytesPerBuffer);

			for(int i=0; i < bufferCount; i++) {
				bufferStack.Push(new byte[bytesPerBuffer]);
				buffersCreated++;
			}
		}
		
		public byte[] CheckoutBuffer() {
			lock(this) {
				checkout++;
				if(bufferStack.Count > 0) {
					return bufferStack.Pop();
				} else {
					if(isDebugEnabled) logDebug(id + " Allocating " + growSize + " more buffers of size " + bytesPerBuffer + ". Status: (Balanced: "+IsBalanced+") "+Status);
					
					// If no more buffers are available, we can still create some new buffers and use them
					// But its an error, since we have to do a memory realocation
					for(int i=0; i < growSize; i++) {
						bufferStack.Push(new byte[bytesPerBuffer]);
						buffersCreated++;
					}
					
					// This pop takes one of the freshly pushed arrays, so growSize must be at
					// least 1 or popping the empty stack throws.
					return bufferStack.Pop();
				}
			}			
		}
		
		public void ReturnBuffer(byte[] buffers) {
			lock(this) {
				checkin++;
				bufferStack.Push(buffers);
			}
		}
		
	}
}
