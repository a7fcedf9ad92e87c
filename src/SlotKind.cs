namespace App
{
    /// <summary>How ReflectionInvoker passes one argument to the native function.</summary>
    public enum SlotKind
    {
        /// <summary>By value, as the argument's own type.</summary>
        First
    }
}
