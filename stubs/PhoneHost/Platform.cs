// Stand-in for the phone's platform: Xamarin.Forms' Android platform (Forms.Init, the main thread,
// timers, system resources), the renderers' duties (IsPlatformEnabled, Appearing/Disappearing) and
// the alert, action-sheet and fingerprint dialogs. No screen here: Screen.cs shows it as text, and
// the tests drive it in-process (Init, StartApp, Answers / Answerer, WaitIdle, RunAsync).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    /// <summary>A dialog on the phone: Kind is "alert", "sheet" or "fingerprint"; Answer is the button chosen.</summary>
    public sealed class Prompt
    {
        internal Action<string> Complete;
        public string Kind { get; internal set; }
        public string Title { get; internal set; }
        public string Message { get; internal set; }
        public IReadOnlyList<string> Buttons { get; internal set; }
        public string Answer { get; internal set; }
        public override string ToString() => $"{Kind}: {Title} | {Message} [{string.Join(" / ", Buttons)}]";
    }

    public static partial class Platform
    {
        static MainLoop _loop;
        static readonly object _sync = new object();
        static readonly List<Prompt> _pending = new List<Prompt>();
        static List<Page> _onScreen = new List<Page>();

        /// <summary>Answers for the next dialogs, in order: a button's text (an alert's accept text gives true).</summary>
        public static readonly ConcurrentQueue<string> Answers = new ConcurrentQueue<string>();
        /// <summary>Asked when a dialog opens and Answers is empty: a button's text answers it, null leaves it open (Pending).</summary>
        public static Func<Prompt, string> Answerer;
        /// <summary>Every dialog opened since Init.</summary>
        public static readonly List<Prompt> Shown = new List<Prompt>();
        /// <summary>Raised on the main thread when a dialog stays open.</summary>
        public static event Action<Prompt> PromptOpened;
        /// <summary>What the phone shows besides the page: ("share", text), ("feedback", …), ("crash", exception), ("uri", …); kept in Notices too.</summary>
        public static event Action<string, string> Notice;
        public static readonly List<string> Notices = new List<string>();

        /// <summary>The open dialogs; the first is on top.</summary>
        public static Prompt[] Pending { get { lock (_sync) return _pending.ToArray(); } }
        public static bool IsMainThread => _loop != null && Thread.CurrentThread == _loop.Thread;
        /// <summary>How long the main thread has been in one piece of work (what Android's ANR watchdog looks at).</summary>
        public static long MainThreadBusyMs => _loop.BusyFor;

        /// <summary>
        /// Forms.Init and MainActivity.OnCreate: the main thread, the services, and BaseService.BaseUrl
        /// from apiUrl, else NFP_API_URL, else DefaultApiUrl. Again later: only the URL is set.
        /// </summary>
        public static void Init(string apiUrl = null)
        {
            lock (_sync)
                if (_loop == null)
                {
                    // The phone's locale on every thread: pt-BR, with the two decimals of its culture
                    // data for "N" (this machine's ICU data gives three).
                    var culture = (CultureInfo)CultureInfo.GetCultureInfo("pt-BR").Clone();
                    culture.NumberFormat.NumberDecimalDigits = 2;
                    CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = culture;
                    CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = culture;
                    _loop = new MainLoop();
                    Device.PlatformServices = new Services();
                    Device.SetIdiom(TargetIdiom.Phone);
                    DependencyService.Register<ISystemResourcesProvider, SystemResources>();
                    MessagingCenter.Subscribe<Page, AlertArguments>(_loop, Page.AlertSignalName, (p, a) =>
                        Open("alert", a.Title, a.Message, new[] { a.Accept, a.Cancel }, s => a.SetResult(s == a.Accept)));
                    MessagingCenter.Subscribe<Page, ActionSheetArguments>(_loop, Page.ActionSheetSignalName, (p, a) =>
                        Open("sheet", a.Title, null, (a.Buttons ?? new string[0]).Concat(new[] { a.Destruction, a.Cancel }), a.SetResult));
                    Invoke(RegisterServices);
                }
            // The app's personal folder (SQLite's) always exists on Android; here it is $HOME/Documents,
            // which GetFolderPath gives as "" (the current directory) until it exists.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.DoNotVerify));
            SetApiUrl(apiUrl);
        }

        public static void BeginInvoke(Action a) => _loop.Post(_ => a(), null);
        public static T Invoke<T>(Func<T> f) { T r = default; Invoke(() => { r = f(); }); return r; }
        /// <summary>Runs on the main thread and waits; its exception is thrown here.</summary>
        public static void Invoke(Action a)
        {
            if (IsMainThread) { a(); return; }
            Exception err = null;
            using (var done = new ManualResetEventSlim())
            {
                BeginInvoke(() => { try { a(); } catch (Exception x) { err = x; } finally { done.Set(); } });
                done.Wait();
            }
            if (err != null) ExceptionDispatchInfo.Capture(err).Throw();
        }

        /// <summary>Runs async work on the main thread, as a tap would, and completes with it.</summary>
        public static Task RunAsync(Func<Task> f) => RunAsync(async () => { await f(); return true; });
        public static Task<T> RunAsync<T>(Func<Task<T>> f)
        {
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            BeginInvoke(async () => { try { done.SetResult(await f()); } catch (Exception x) { done.SetException(x); } });
            return done.Task;
        }

        /// <summary>Waits until the main thread has been idle for quietMs with no HTTP request in flight (or a dialog open); false after timeoutMs.</summary>
        public static bool WaitIdle(int quietMs = 300, int timeoutMs = 30000)
        {
            for (var end = DateTime.UtcNow.AddMilliseconds(timeoutMs); DateTime.UtcNow < end; Thread.Sleep(20))
                if (_loop.IdleFor >= quietMs && (_loop.HttpInFlight == 0 || Pending.Length > 0)) return true;
            return false;
        }

        /// <summary>Answers the dialog on top with a button's text (any case); false if none is open or no button has that text.</summary>
        public static bool AnswerPending(string button)
        {
            Prompt p;
            lock (_sync) p = _pending.FirstOrDefault();
            if (p == null || !p.Buttons.Any(b => Same(b, button))) return false;
            lock (_sync) _pending.Remove(p);
            Invoke(() => Close(p, button));
            return true;
        }

        internal static void Open(string kind, string title, string message, IEnumerable<string> buttons, Action<string> complete)
        {
            var p = new Prompt { Kind = kind, Title = title, Message = message, Complete = complete,
                Buttons = buttons.Where(b => !string.IsNullOrEmpty(b)).Distinct().ToList() };
            BeginInvoke(() =>
            {
                lock (_sync) Shown.Add(p);
                var a = Answers.TryDequeue(out var q) ? q : Answerer?.Invoke(p);
                if (a != null) { Close(p, a); return; }
                lock (_sync) _pending.Add(p);
                PromptOpened?.Invoke(p);
            });
        }

        static bool Same(string a, string b) => string.Equals(a, b?.Trim(), StringComparison.OrdinalIgnoreCase);
        static void Close(Prompt p, string answer) => p.Complete(p.Answer = p.Buttons.FirstOrDefault(b => Same(b, answer)) ?? answer);

        public static void Tell(string kind, string text)
        {
            lock (_sync) Notices.Add(kind + ": " + text);
            Notice?.Invoke(kind, text);
        }

        /// <summary>The top-level page on screen: the top modal page, else Application.MainPage.</summary>
        public static Page RootPage
        {
            get { var main = Application.Current?.MainPage; return main?.Navigation.ModalStack.LastOrDefault() ?? main; }
        }

        /// <summary>
        /// The renderers' part, after the main thread has drained: pages get IsPlatformEnabled (then
        /// the alerts they hold are sent); pages that came on screen get Appearing, those gone Disappearing.
        /// </summary>
        static Page _main;

        static void RenderPass()
        {
            var main = Application.Current?.MainPage;
            if (main == null) return;
            if (main != _main)
            {
                // A new root page drops the modal pages of the old one, as the platform's SetPage does.
                _main = main;
                while (main.Navigation.ModalStack.Count > 0) main.Navigation.PopModalAsync(false);
            }
            foreach (var p in new[] { main }.Concat(main.Navigation.ModalStack)) Enable(p);
            var now = new List<Page>();
            OnScreen(RootPage, now);
            foreach (var p in _onScreen.AsEnumerable().Reverse().Where(p => !now.Contains(p))) p.SendDisappearing();
            foreach (var p in now.Where(p => !_onScreen.Contains(p))) p.SendAppearing();
            _onScreen = now;
        }

        /// <summary>A master-detail page shows its master and detail (the drawer is drawn at once), a navigation or tabbed page its current page.</summary>
        static void OnScreen(Page p, List<Page> acc)
        {
            if (p == null) return;
            acc.Add(p);
            if (p is MasterDetailPage md) { OnScreen(md.Master, acc); OnScreen(md.Detail, acc); }
            else if (p is NavigationPage np) OnScreen(np.CurrentPage, acc);
            else if (p is TabbedPage tp) OnScreen(tp.CurrentPage, acc);
            else if (p is CarouselPage cp) OnScreen(cp.CurrentPage, acc);
        }

        static readonly PropertyInfo _platformEnabled = typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

        static void Enable(Page page)
        {
            if (!(bool)_platformEnabled.GetValue(page))
            {
                _platformEnabled.SetValue(page, true);
                // The navigation renderer shows the new top page before the push or pop completes.
                if (page is NavigationPage np) { np.Pushed += (s, e) => RenderPass(); np.Popped += (s, e) => RenderPass(); np.PoppedToRoot += (s, e) => RenderPass(); }
            }
            foreach (var child in ((IElementController)page).LogicalChildren.OfType<Page>()) Enable(child);
        }

        /// <summary>
        /// The main thread: one queue for BeginInvokeOnMainThread, timers and async continuations
        /// (it is the thread's SynchronizationContext). It also counts HTTP requests in flight.
        /// </summary>
        sealed class MainLoop : SynchronizationContext
        {
            readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
            long _lastBusy = Environment.TickCount64, _busySince;
            int _busy, _http;
            public readonly Thread Thread;

            public MainLoop()
            {
                Thread = new Thread(Run) { IsBackground = true, Name = "main" };
                Thread.Start();
                DiagnosticListener.AllListeners.Subscribe(new Observer<DiagnosticListener>(l =>
                {
                    if (l.Name == "HttpHandlerDiagnosticListener")
                        l.Subscribe(new Observer<KeyValuePair<string, object>>(e =>
                        {
                            if (e.Key == "System.Net.Http.HttpRequestOut.Start") Interlocked.Increment(ref _http);
                            else if (e.Key == "System.Net.Http.HttpRequestOut.Stop") Interlocked.Decrement(ref _http);
                        }), (name, a, b) => name.StartsWith("System.Net.Http.HttpRequestOut"));
                }));
            }

            public int HttpInFlight => Volatile.Read(ref _http);
            public long IdleFor => _busy > 0 || _queue.Count > 0 ? 0 : Environment.TickCount64 - Interlocked.Read(ref _lastBusy);
            public long BusyFor => _busy > 0 ? Environment.TickCount64 - Interlocked.Read(ref _busySince) : 0;

            public override void Post(SendOrPostCallback d, object state)
            {
                Interlocked.Exchange(ref _lastBusy, Environment.TickCount64);
                _queue.Add(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));
            public override SynchronizationContext CreateCopy() => this;

            void Run()
            {
                SetSynchronizationContext(this);
                foreach (var a in _queue.GetConsumingEnumerable())
                {
                    Interlocked.Exchange(ref _busySince, Environment.TickCount64);
                    _busy = 1;
                    try { a(); if (_queue.Count == 0) RenderPass(); }
                    catch (Exception x) { Tell("crash", x.ToString()); }     // Android would close the app
                    Interlocked.Exchange(ref _lastBusy, Environment.TickCount64);
                    _busy = 0;
                }
            }
        }

        sealed class Observer<T> : IObserver<T>
        {
            readonly Action<T> _next;
            public Observer(Action<T> next) { _next = next; }
            public void OnNext(T value) => _next(value);
            public void OnError(Exception error) { }
            public void OnCompleted() { }
        }

        /// <summary>Device.PlatformServices, as Forms.Init sets it on Android.</summary>
        sealed class Services : IPlatformServices
        {
            static readonly HttpClient _http = new HttpClient();
            public bool IsInvokeRequired => !IsMainThread;
            public string RuntimePlatform => Device.Android;
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public void BeginInvokeOnMainThread(Action action) => BeginInvoke(action);
            public Ticker CreateTicker() => new LoopTicker();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public string GetHash(string input) => GetMD5Hash(input);
            public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
            public Color GetNamedColor(string name) => Color.Default;
            public Task<System.IO.Stream> GetStreamAsync(Uri uri, CancellationToken token) => _http.GetStreamAsync(uri, token);
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("no isolated storage here");
            public void OpenUriAction(Uri uri) => Tell("uri", uri.ToString());
            public void QuitApplication() => Tell("quit", "the app asked to close");
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 20));
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) =>
                size == NamedSize.Micro ? 10 : size == NamedSize.Small || size == NamedSize.Caption ? 12 : size == NamedSize.Medium ? 16
                : size == NamedSize.Large ? 20 : size == NamedSize.Title || size == NamedSize.Header ? 24 : 14;

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer t = null;
                t = new Timer(_ => BeginInvoke(() => { if (callback()) t.Change(interval, Timeout.InfiniteTimeSpan); else t.Dispose(); }));
                t.Change(interval, Timeout.InfiniteTimeSpan);
            }
        }

        /// <summary>The animation clock: 16 ms ticks on the main thread.</summary>
        sealed class LoopTicker : Ticker
        {
            Timer _timer;
            protected override void EnableTimer() => _timer = new Timer(_ => BeginInvoke(() => SendSignals()), null, 16, 16);
            protected override void DisableTimer() { _timer?.Dispose(); _timer = null; }
        }

        /// <summary>The system styles (Device.Styles) that Android's resources provider supplies.</summary>
        sealed class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources()
            {
                var d = new ResourceDictionary();
                foreach (var key in new[] { Device.Styles.TitleStyleKey, Device.Styles.SubtitleStyleKey, Device.Styles.BodyStyleKey,
                    Device.Styles.CaptionStyleKey, Device.Styles.ListItemTextStyleKey, Device.Styles.ListItemDetailTextStyleKey })
                    d[key] = new Style(typeof(Label));
                return d;
            }
        }
    }
}
