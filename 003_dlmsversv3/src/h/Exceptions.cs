/*
 * Handles loading and unloading of a C++ module. Two serializable exception types report load
 * failures; the second also carries a nested exception raised while the first was being handled.
 * ModuleUninitializer is a process-wide stack of cleanup handlers. Its static constructor creates
 * the single instance, which hooks the current AppDomain's DomainUnload and ProcessExit events;
 * AddHandler pushes handlers and SingletonDomainUnload runs them, both under one static lock.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Security.Policy;
using System.Threading;

namespace h
{
	[Serializable]
	internal class ModuleLoadException : Exception
	{
		protected ModuleLoadException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public ModuleLoadException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		public ModuleLoadException(string message)
			: base(message)
		{
		}

        public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";
	}
	[Serializable]
	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";
		private Exception m_nestedException;

		/// <summary>
		/// Restores NestedException from the "NestedException" entry that GetObjectData writes; the
		/// key must match in both places, or deserialization fails to find it.
		/// </summary>
		protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			NestedException = (Exception)info.GetValue("NestedException", typeof(Exception));
		}

		public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
			: base(message, innerException)
		{
			NestedException = nestedException;
		}

		public Exception NestedException
		{
			get
			{
				return m_nestedException;
			}
			set
			{
				m_nestedException = value;
			}
		}

		/// <summary>
		/// Formats the type, message, inner exception and nested exception into the framed layout.
		/// A null message or a missing inner or nested exception prints as an empty string, so the
		/// start and end markers always appear.
		/// </summary>
		public override string ToString()
		{
			string innerExceptionString;
			string nestedExceptionString;

			if (InnerException != null)
			{
				innerExceptionString = InnerException.ToString();
			}
			else
			{
				innerExceptionString = string.Empty;
			}
			if (NestedException != null)
			{
				nestedExceptionString = NestedException.ToString();
			}
			else
			{
				nestedExceptionString = string.Empty;
			}
			return string.Format("\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n", new object[]
			{
				GetType(),
				(Message != null) ? Message : string.Empty,
				(innerExceptionString != null) ? innerExceptionString : string.Empty,
				(nestedExceptionString != null) ? nestedExceptionString : string.Empty
			});
		}

		[SecurityCritical]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("NestedException", NestedException, typeof(Exception));
		}
	}
	internal class ModuleUninitializer : Stack
	{
		private static object @lock = new object();
		internal static ModuleUninitializer _ModuleUninitializer;

		/// <summary>
		/// PrepareDelegate prepares the handler ahead of time so it can run during unload, and
		/// pushing under the lock keeps it from racing with SingletonDomainUnload.
		/// </summary>
		[SecuritySafeCritical]
		internal void AddHandler(EventHandler handler)
		{
			bool lockTaken = false;
			try
			{
				// lockTaken turns true only if the lock was acquired, so the finally block exits
				// only a lock that is actually held.
				Monitor.Enter(@lock, ref lockTaken);
				RuntimeHelpers.PrepareDelegate(handler);
				Push(handler);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(@lock);
				}
			}
		}

		[SecurityCritical]
		static ModuleUninitializer()
		{
			_ModuleUninitializer = new ModuleUninitializer();
		}
		
		/// <summary>
		/// Private, so only the static constructor creates the instance. One delegate serves both
		/// events, so whichever event fires runs the handlers.
		/// </summary>
		[SecuritySafeCritical]
		private ModuleUninitializer()
		{
            EventHandler singleDomainUnload = new EventHandler(this.SingletonDomainUnload);
			AppDomain.CurrentDomain.DomainUnload += singleDomainUnload;
			AppDomain.CurrentDomain.ProcessExit += singleDomainUnload;
		}
		
		/// <summary>
		/// Enumerating a Stack yields the most recently pushed handler first. Handlers are not
		/// popped, so a later event runs them again. An exception from one handler skips the rest,
		/// but the finally block still releases the lock.
		/// </summary>
		[SecurityCritical, PrePrepareMethod]
		private void SingletonDomainUnload(object source, EventArgs arguments)
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(@lock, ref lockTaken);
				foreach (EventHandler handler in this)
				{
					handler(source, arguments);
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(@lock);
				}
			}
		}
	}
}
