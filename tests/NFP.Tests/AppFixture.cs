extern alias api;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using api::ApiServer;
using PhoneHost;
using Symelix.NFP.App.Services;
using Symelix.NFP.App.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace NFP.Tests
{
    /// <summary>
    /// The app's surroundings for one test class: a fresh API stand-in on a free loopback port, the
    /// phone's platform pointed at it, and an empty HOME (SQLite file, key chain, preferences).
    /// </summary>
    public class AppFixture : IDisposable
    {
        public const string Cpf = "12345678909", Password = "nfp12345";

        public ApiHost Api { get; }

        public AppFixture()
        {
            Environment.SetEnvironmentVariable("HOME", Directory.CreateTempSubdirectory("nfp").FullName);
            Api = ApiHost.Start(0);
            Platform.Init(Api.BaseUrl);
            Platform.FingerprintAvailable = false;
            while (Platform.Answers.TryDequeue(out _)) { }
        }

        /// <summary>
        /// Logs in as the user views do (UserViewModel.LoginWithPassword) and returns the view model.
        /// </summary>
        public static Task<UserViewModel> Login(string cpf = Cpf, string password = Password) => Platform.RunAsync(async () =>
        {
            var user = new UserViewModel { UserName = cpf, Password = password };
            Assert.True(await user.LoginWithPassword());
            return user;
        });

        /// <summary>
        /// Answers the next dialogs in order and returns the texts of the dialogs shown meanwhile.
        /// </summary>
        public static async Task<string[]> Dialogs(Func<Task> action, params string[] answers)
        {
            var before = Platform.Shown.Count;
            foreach (var answer in answers)
                Platform.Answers.Enqueue(answer);
            await Platform.RunAsync(action);
            // The app's work between two dialogs may run on pool threads, which the main thread's
            // idleness doesn't see: wait until the answers given have been taken (10 s at most).
            for (var end = DateTime.UtcNow.AddSeconds(10); !Platform.Answers.IsEmpty && DateTime.UtcNow < end; System.Threading.Thread.Sleep(20)) { }
            Platform.WaitIdle();
            return Platform.Shown.Skip(before).Select(p => p.Message).ToArray();
        }

        public static Task<string[]> Dialogs(Action action, params string[] answers) =>
            Dialogs(() => { action(); return Task.CompletedTask; }, answers);

        /// <summary>
        /// Runs the action with the app pointed at a port where nothing listens: the server can't be reached.
        /// </summary>
        public static async Task Unreachable(Func<Task> action)
        {
            var url = BaseService.BaseUrl;
            BaseService.BaseUrl = "http://127.0.0.1:9/api/v1";
            try { await action(); }
            finally { BaseService.BaseUrl = url; }
        }

        /// <summary>
        /// Waits, with the main thread idle, until the condition holds (read on the main thread).
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            for (var end = DateTime.UtcNow.AddSeconds(30); DateTime.UtcNow < end; System.Threading.Thread.Sleep(50))
                if (Platform.WaitIdle() && Platform.Invoke(condition))
                    return;
            Assert.Fail("timed out");
        }

        /// <summary>
        /// Taps the button with this text on the page, as the platform's renderer does.
        /// </summary>
        public static void Tap(Page page, string text) => Platform.Invoke(() =>
            ((IButtonController)page.LogicalDescendants().OfType<Button>().First(b => b.Text == text)).SendClicked());

        public void Dispose()
        {
            Platform.Invoke(() => Application.Current = null);
            Api.Dispose();
        }
    }

    static class ElementExtensions
    {
        public static System.Collections.Generic.IEnumerable<Element> LogicalDescendants(this Element element) =>
            ((IElementController)element).LogicalChildren.SelectMany(c => new[] { c }.Concat(c.LogicalDescendants()));
    }

    [CollectionDefinition("app", DisableParallelization = true)]
    public class AppCollection { }
}
