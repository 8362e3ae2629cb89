using System;
using System.Windows.Forms;
using Obsalin;

namespace Example
{
    /// <summary>The host's part: makes an account and a menu object, and runs the tool window.</summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            var account = new Account { Id = 1, Code = "DEMO" };
            Application.Run(new FrmUgandapropertycentreCom(account, new HostMenu()));
        }
    }

    /// <summary>What the tool calls on its host's menu.</summary>
    public class HostMenu
    {
        public void CheckAccount(Account account, string count) => Console.WriteLine($"Account {account.Code}: {count} results");

        public void CallMethod(Account account, string count) => Console.WriteLine($"Account {account.Code}: {count} results");

        public void RedirectToLogin()
        {
            Console.WriteLine("Redirect to login: closing.");
            Environment.Exit(0);
        }
    }
}
