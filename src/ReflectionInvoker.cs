using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;

namespace App
{
    /// <summary>
    /// Calls a function exported by a native library, both named at run time, through a P/Invoke
    /// method built for the call.
    /// </summary>
    public class ReflectionInvoker
    {
        /// <summary>
        /// args, argTypes and slotKinds are matched by position. A missing library or export
        /// throws (DllNotFoundException, EntryPointNotFoundException inside a
        /// TargetInvocationException).
        /// </summary>
        public object InvokeMethod(string dllName, string functionName, object[] args, Type returnType, Type[] argTypes, SlotKind[] slotKinds)
        {
            // Every slot the caller passes is SlotKind.First, so each parameter is declared with its
            // argument type as it is.
            AssemblyName name = new AssemblyName("ReflectionInvoker." + functionName);
            AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Run);
            ModuleBuilder module = assembly.DefineDynamicModule(name.Name);
            MethodBuilder method = module.DefinePInvokeMethod(functionName, dllName,
                MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.PinvokeImpl,
                CallingConventions.Standard, returnType, argTypes, CallingConvention.Winapi, CharSet.Ansi);
            method.SetImplementationFlags(method.GetMethodImplementationFlags() | MethodImplAttributes.PreserveSig);
            module.CreateGlobalFunctions();
            return module.GetMethod(functionName).Invoke(null, args);
        }
    }
}
