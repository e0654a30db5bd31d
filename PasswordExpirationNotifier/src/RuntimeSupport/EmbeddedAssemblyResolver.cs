/*
 * Loads assemblies the runtime cannot locate from resources embedded in this assembly. Initialize
 * subscribes ResolveAssembly to the current AppDomain's AssemblyResolve event. Each request is
 * keyed by the short form of the name, and the matching resource is read whole, loaded from bytes
 * and cached in a hashtable, so later requests for that name skip the resource lookup. Any failure
 * leaves the result null, and the runtime then reports the assembly as not found.
 */
using System;
using System.Text;
using System.Reflection;
using System.IO;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace RuntimeSupport
{
	internal class EmbeddedAssemblyResolver
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EmbeddedAssemblyResolver()
		{
			AppDomain currentDomain = AppDomain.CurrentDomain;
			currentDomain.AssemblyResolve += this.ResolveAssembly;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
			if (!EmbeddedAssemblyResolver.initialized)
			{
				// The flag is set before subscribing, so repeated calls add only one handler.
				EmbeddedAssemblyResolver.initialized = true;
				new EmbeddedAssemblyResolver();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Assembly ResolveAssembly(object sender, ResolveEventArgs args)
		{
			if (this.loadedAssemblies == null)
			{
				this.loadedAssemblies = new Hashtable();
			}
			if (this.loadedAssemblies[this.GetShortName(args.Name.Trim())] == null)
			{
				try
				{
					RSACryptoServiceProvider.UseMachineKeyStore = true;
					MD5 md = new MD5CryptoServiceProvider();
					byte[] bytes = Encoding.Unicode.GetBytes(this.GetShortName(args.Name.Trim()));
					// The resource name is a fixed prefix plus the Base64 MD5 hash of the UTF-16
					// bytes of the short name.
					string name = TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(37792) + Convert.ToBase64String(md.ComputeHash(bytes));
					Stream manifestResourceStream = typeof(EmbeddedAssemblyResolver).Assembly.GetManifestResourceStream(name);
					if (manifestResourceStream != null)
					{
						try
						{
							BinaryReader binaryReader = new BinaryReader(manifestResourceStream);
							binaryReader.BaseStream.Position = 0L;
							byte[] assemblyBytes = new byte[manifestResourceStream.Length];
							binaryReader.Read(assemblyBytes, 0, assemblyBytes.Length);
							binaryReader.Close();
							Assembly assembly = Assembly.Load(assemblyBytes);
							// The assembly is cached under its own short name. If that differs
							// from the requested one, the lookup below misses and null is
							// returned.
							this.loadedAssemblies.Add(this.GetShortName(assembly.FullName.Trim()), assembly);
						}
						catch
						{
						}
					}
				}
				catch
				{
				}
			}
			string requestedName = "";
			string shortName = "";
			Assembly result = null;
			try
			{
				requestedName = args.Name.Trim();
				shortName = this.GetShortName(requestedName);
				if (this.loadedAssemblies[shortName] != null)
				{
					result = (Assembly)this.loadedAssemblies[shortName];
				}
			}
			catch
			{
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetShortName(string assemblyName)
		{
			string shortName = assemblyName.Trim();
			int commaIndex = shortName.IndexOf(',');
			if (commaIndex >= 0)
			{
				shortName = shortName.Substring(0, commaIndex);
			}
			return shortName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static EmbeddedAssemblyResolver()
		{
		}

		private Hashtable loadedAssemblies;

		private static bool initialized;
	}
}
