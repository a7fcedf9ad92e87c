/*
 * Hooks two handlers into the application domain's resolve events, both keyed on a name built from
 * one assembly's name. OnAssemblyResolve decodes an embedded resource stream and loads the result
 * as an assembly. OnResourceResolve loads a companion assembly lazily and caches it for reuse.
 */
namespace App
{
  using System;
  using System.IO;
  using System.Reflection;
  using System.Runtime.CompilerServices;

  internal class AssemblyResolver
  {
    /// <summary>
    /// Set on the first OnResourceResolve call; if loading yields null, later calls try again.
    /// </summary>
    private static Assembly resourceAssembly;

    internal static void Register()
    {
      AppDomain domain = SingletonHolder114.Invoke();
      SingletonHolder010.Call(domain, new ResolveEventHandler(OnResourceResolve));
      ServiceHolder012.Call(domain, new ResolveEventHandler(OnAssemblyResolve));
    }

    private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
    {
      Assembly assembly = Holder098.Invoke();
      string path = GetResourceName(assembly);
      // Only a request matching the derived name is served; any other request gets null.
      if (InstanceHolder95.Call(InstanceHolder66.Call(args), path))
      {
        Stream stream = StaticHolder126.Call(assembly, path);
        byte[] buffer = ResourceDecoder.DecodeResource(stream);
        return InstanceHolder1502.Invoke(buffer);
      }
      return null;
    }

    private static string GetResourceName(Assembly source)
    {
      string name = ServiceHolder033.Call(source);
      int num = SingletonHolder135.Call(name, ',');
      // A comma cuts the name just before it, so "Lib, Version=1" becomes "Lib".
      if (num >= 0)
      {
        name = SharedHolder052.Call(name, 0, num);
      }
      return MessageFormatter.Invoke(name, name, name);
    }

    private static Assembly OnResourceResolve(object sender, ResolveEventArgs args)
    {
      if (resourceAssembly == null)
      {
        Assembly assembly = Holder098.Invoke();
        string name = GetResourceName(assembly);
        resourceAssembly = InstanceHolder125.Invoke(name);
      }
      if (resourceAssembly != null)
      {
        // The cached assembly is returned only when one of the names it lists equals the requested
        // name.
        foreach (string resourceName in SingletonHolder042.Call(resourceAssembly))
        {
          if (Holder039.Equals(resourceName, InstanceHolder66.Call(args)))
          {
            return resourceAssembly;
          }
        }
        return null;
      }
      return resourceAssembly;
    }
  }
}
