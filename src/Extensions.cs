using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Obsalin
{
    public static class Extensions
    {
        /// <summary>Runs the action on the control's thread and completes when it has run.</summary>
        public static Task InvokeAsync(this Control control, Action action)
        {
            return control.InvokeAsync(() => { action(); return Task.CompletedTask; });
        }

        /// <summary>Runs the function on the control's thread and completes when its task has.</summary>
        public static Task InvokeAsync(this Control control, Func<Task> function)
        {
            if (!control.InvokeRequired) return function();
            var done = new TaskCompletionSource<bool>();
            control.BeginInvoke(new Action(async () =>
            {
                try { await function(); done.SetResult(true); }
                catch (Exception ex) { done.SetException(ex); }
            }));
            return done.Task;
        }

        /// <summary>string.Split(string, StringSplitOptions), which net48 lacks.</summary>
        public static string[] Split(this string value, string separator, StringSplitOptions options)
        {
            return value.Split(new[] { separator }, options);
        }

        /// <summary>Adds the item unless the list holds it already.</summary>
        public static bool TryAdd<T>(this List<T> list, T item)
        {
            if (list.Contains(item)) return false;
            list.Add(item);
            return true;
        }

        /// <summary>Decrypts a base-64 RSA cipher text with the key pair kept in the named key container.</summary>
        public static string DecryptRSA(this string cipherText, string keyContainer)
        {
            using (var rsa = new RSACryptoServiceProvider(new CspParameters { KeyContainerName = keyContainer }))
                return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(cipherText), false));
        }
    }
}
