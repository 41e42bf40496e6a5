/*
 * Exposes methods that scripts in a Chromium page can call to control the hosting WebForm and to
 * reach the local machine: window state, size and position, child windows and dialogs, choosing,
 * reading and saving files, starting processes, compression, uploads, logging and system queries.
 * Each instance is bound to one WebForm. Most members that touch that form move their work onto
 * its UI thread, either blocking through RunOnUiThread or Invoke so a value can be returned, or
 * queued through BeginInvoke so the calling thread goes on at once. Other windows are found by id
 * or name in the shared WebForm.Browsers collection, which is locked while it is walked. Several
 * size queries pack width into the upper 16 bits and height into the lower 16 bits of one int.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Threading;
using CefSharp;
using CefSharp.WinForms;
using SYNETOR.CBT.Core.EnvironmentDetection.TestTool;
using SYNETOR.Infrastructure.Basic;
using SYNETOR.Infrastructure.Collections;
using SYNETOR.Infrastructure.EncriptAndCompress;
using SYNETOR.Infrastructure.IO;
using SYNETOR.Infrastructure.IO.Compression;
using SYNETOR.Infrastructure.Json;
using SYNETOR.Infrastructure.OS;
using SYNETOR.Infrastructure.TSF;
using SYNETOR.QB.FileOperationItem.Mark.CommonUtils;
using log4net;
using WELSAVIO.Base.Form;
using WELSAVIO.Base.Util;
using WELSAVIO.Base.Util.FS;
using WELSAVIO.Business;
using WELSAVIO.Business.Engine;
using WELSAVIO.Business.Exam;
using WELSAVIO.Infrastructure.Basic;
using Application = System.Windows.Forms.Application;
using Control = System.Windows.Forms.Control;
using DialogResult = System.Windows.Forms.DialogResult;
using FormWindowState = System.Windows.Forms.FormWindowState;
using HandleRef = System.Runtime.InteropServices.HandleRef;
using Math = System.Math;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using Process = System.Diagnostics.Process;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using Screen = System.Windows.Forms.Screen;
using Size = System.Drawing.Size;
using SYS = System;

namespace WELSAVIO.Base.JSB
{
    /// <summary>
    /// Keeps the form it serves and a native handle reference for it. Only the SetWindowPos-based
    /// methods use that handle reference; every other member goes through the form object itself.
    /// </summary>
    public class JSBridge
    {
        /// <summary>
        /// One logger shared by all instances. It is also the target of the script-callable Debug,
        /// Info, Warn, Error and Log* methods.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(JSBridge));
        private readonly WebForm _webForm;
        /// <summary>
        /// Handle wrapper passed to NativeMessageUtil.SetWindowPos. The constructor's event
        /// handlers keep it in step with the form's handle: it is set when a handle exists and
        /// reset to NativeMessageUtil.NullHandleRef when the handle is destroyed. Until the first
        /// handle is created it holds the default HandleRef.
        /// </summary>
        private HandleRef _webFormHandleRef;

        public JSBridge(WebForm webForm)
        {
            _webForm = webForm;
            // Reading Handle on a form that has none yet would make WinForms create it here.
            // Waiting for HandleCreated records the handle when the form creates it itself.
            if (!webForm.IsHandleCreated)
            {
                _webForm.HandleCreated += (a, b) =>
                {
                    _webFormHandleRef = new HandleRef(_webForm, _webForm.Handle);
                };
            }
            else
            {
                _webFormHandleRef = new HandleRef(webForm, webForm.Handle);
            }
            // Without this reset, later SetWindowPos calls would pass a handle value that no
            // longer belongs to this form.
            _webForm.HandleDestroyed += (a, b) =>
            {
                _webFormHandleRef = NativeMessageUtil.NullHandleRef;
            };
        }

        #region Window 对象提供 API

        /// <summary>
        /// Runs the action synchronously on the form's UI thread. From another thread, Invoke
        /// blocks until the action has finished. On the UI thread the action runs inline. Either
        /// way, callers can read variables that the action set as soon as this returns, and an
        /// exception thrown by the action reaches the caller.
        /// </summary>
        private void RunOnUiThread(Action action)
        {
            if (_webForm.InvokeRequired)
            {
                _webForm.Invoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Queues the action with BeginInvoke and returns at once. The action runs later on the UI
        /// thread, so nothing it assigns is visible to the caller on return, and its exceptions do
        /// not reach the caller. BeginInvoke needs the form's handle to exist.
        /// </summary>
        private void RunOnUiThreadAsync(Action action)
        {
            _webForm.BeginInvoke(action);
        }

        /// <summary>
        /// 关闭当前窗口
        /// </summary>
        /// <param name="closeCause">关闭窗口的原因</param>
        public void CloseWindow(string closeCause = null)
        {
            RunOnUiThreadAsync(() =>
            {
                // CloseCase is set before Close so that Closed handlers, such as those added in
                // WaitSubWindowCloseToExit and OpenNewDialog, can read why the form closed.
                _webForm.CloseCase = closeCause;
                _webForm.Close();
            });
        }

        /// <summary>
        /// 最小化当前窗口
        /// </summary>
        public void MinimalWindow()
        {
            RunOnUiThread(() =>
            {
                _webForm.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            });
        }

        /// <summary>
        /// 重新调整当前窗口至 指定 最小值
        /// </summary>
        public void ReisizeToMinimum()
        {
            RunOnUiThread(() =>
            {
                // Takes whatever MinimumSize holds at the time, for example the value last set
                // through SetMinimumSize.
                _webForm.Size = _webForm.MinimumSize;
            });
        }

        /// <summary>
        /// 将当前窗口移动到工作区域的右上角
        /// </summary>
        public void MoveToRight()
        {
            RunOnUiThread(() =>
            {
                _webForm.MoveToWorkingAreaRightTop(10);
            });
        }


        /// <summary>
        /// Width and height are used as raw pixels. Unlike Resize, they are not passed through
        /// UiUtil.DpiSensitivePixel.
        /// </summary>
        public void SetMinimumSize(int width, int heighjt)
        {
            RunOnUiThread(() =>
            {
                _webForm.MinimumSize = new Size(width, heighjt);
            });
        }

        /// <summary>
        /// Sets MaximumSize in raw pixels, like SetMinimumSize. ResizeWindowBy reads this value to
        /// reject sizes that are too large.
        /// </summary>
        public void MaximumSize(int width, int heighjt)
        {
            RunOnUiThread(() =>
            {
                _webForm.MaximumSize = new Size(width, heighjt);
            });
        }

        public void SetResizable(bool resizable)
        {
            RunOnUiThread(() =>
            {
                _webForm.Resizable = resizable;
            });
        }

        /// <summary>
        /// Reads WindowState without moving to the UI thread and returns the enum name, such as
        /// "Normal", "Minimized" or "Maximized".
        /// </summary>
        public string WindowState()
        {
            return _webForm.WindowState.ToString();
        }

        public string ToggleWindowState()
        {
            // Only Maximized and Normal are flipped; a Minimized form is left alone. Because this
            // already runs inside Invoke, the nested NormalWindow or MaximizeWindow call finds
            // InvokeRequired false and runs inline.
            _webForm.Invoke(new Action(() =>
            {
                if (_webForm.WindowState == System.Windows.Forms.FormWindowState.Maximized)
                {
                    NormalWindow();
                }
                else if (_webForm.WindowState == System.Windows.Forms.FormWindowState.Normal)
                {
                    MaximizeWindow();
                }
            }));

            // Returns the state after the toggle, for example "Normal" when the form was maximized
            // before. The value is read after Invoke has returned.
            return _webForm.WindowState.ToString();
        }

        /// <summary>
        /// 最大化窗口
        /// </summary>
        public void MaximizeWindow()
        {
            RunOnUiThread(() =>
            {
                _webForm.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            });
        }

        /// <summary>
        /// 正常化窗口
        /// </summary>
        public void NormalWindow()
        {
            RunOnUiThread(() =>
            {
                _webForm.WindowState = System.Windows.Forms.FormWindowState.Normal;
            });
        }

        /// <summary>
        /// 隐藏主窗口，阻塞等待子窗口关闭之后再退出程序
        /// </summary>
        /// <param name="address">内容URL</param>
        /// <param name="name">窗口名称</param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void WaitSubWindowCloseToExit(string address, string name, int width = -1, int height = -1)
        {
            RunOnUiThread(() =>
            {
                // The main form is hidden and taken off the taskbar while the child form is open,
                // so the child is the only visible window.
                _webForm.Hide();
                _webForm.ShowInTaskbar = false;
                WebForm webForm = null;

                if (address.StartsWith("http://") || address.StartsWith("https://"))
                {
                    webForm = WebForm.Create("等考平台", address, width, height, null, name);
                }
                else
                {
                    webForm = WebForm.CreateLocalFileBaseApplicationPath("等考平台", address, width, height, null, name);
                }

                // When the child closes with CloseCase "SwitchSubject", the main form comes back
                // on the taskbar and is shown again. Any other close reason, null included, closes
                // the main form as well.
                webForm.Closed += (sender, args) =>
                {
                    if (webForm.CloseCase == "SwitchSubject")
                    {
                        _webForm.ShowInTaskbar = true;
                        _webForm.Show();
                    }
                    else
                    {
                        _webForm.Close();
                    }
                };
                webForm.Show();
                webForm.Activate();
            });
        }

        public void ExitProgram()
        {
            // Kill ends the process at once, without the forms' closing events. The loop only
            // repeats the call if control ever returns from it.
            while (true)
            {
                Process.GetCurrentProcess().Kill();
            }
        }

        public void TopMost(bool topMost)
        {
            RunOnUiThread(() =>
            {
                _webForm.TopMost = topMost;
            });
        }

        public bool IsTopMost()
        {
            bool isTopMost = false;
            // Invoke is synchronous, so the captured flag is assigned before it is returned.
            _webForm.Invoke(new Action(() =>
            {
                isTopMost = _webForm.TopMost;
            }));
            return isTopMost;
        }


        public void ShowDevTools()
        {
            // Not moved to the UI thread. With no browser this is a no-op.
            ChromiumWebBrowser chromiumWebBrowser = _webForm.GetBrowser();
            if (chromiumWebBrowser == null) return;
            chromiumWebBrowser.ShowDevTools();
        }

        public void CloseDevTools()
        {
            ChromiumWebBrowser chromiumWebBrowser = _webForm.GetBrowser();
            if (chromiumWebBrowser == null) return;
            chromiumWebBrowser.CloseDevTools();
        }

        /// <summary>
        /// 打开一个新的窗口，使用匿名对象传递参数
        /// </summary>
        /// <param name="address"></param>
        /// <param name="name"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="argDictionary"></param>
        public void OpenNewWindow(string address, string name, int width, int height, string windowState,
            IDictionary<string, object> argDictionary = null)
        {
            // Queued asynchronously, so the caller returns before the window exists. windowState
            // is parsed case-insensitively as a FormWindowState name: "maximized" becomes
            // Maximized, and null or an unknown word such as "big" becomes Normal.
            RunOnUiThreadAsync(() =>
            {
                FormWindowState state;
                if (!Enum.TryParse(windowState, true, out state))
                {
                    state = FormWindowState.Normal;
                }

                WebForm form = null;
                if (address.StartsWith("http://") || address.StartsWith("https://") || address.StartsWith("file://"))
                {
                    form = WebForm.Create("等考平台", address, width, height, argDictionary, name);
                }
                else
                {
                    form = WebForm.CreateLocalFileBaseApplicationPath("等考平台", address, width, height, argDictionary, name);
                }
                form.WindowState = state;
                // Show with an owner makes the new form owned by this one. Owned forms stay above
                // their owner and close when the owner closes.
                form.Show(_webForm);

                form.Activate();
            });
        }

        /// <summary>
        /// 隐藏当前窗口
        /// </summary>
        public void Hide()
        {
            // Hide and Show are queued and return before the form's visibility changes.
            RunOnUiThreadAsync(() =>
            {
                _webForm.Hide();
            });
        }

        public void Show()
        {
            RunOnUiThreadAsync(() =>
            {
                _webForm.Show();
            });
        }

        /// <summary>
        /// 打开新的DIALOG窗口
        /// </summary>
        /// <param name="address"></param>
        /// <param name="name"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="hideParent"></param>
        /// <param name="argObject"></param>
        public void OpenNewDialog(string address, string name, int width, int height, bool hideParent,
            IDictionary<string, object> argObject = null)
        {
            // Runs synchronously, but the form is opened with Show, so the call returns once the
            // form is displayed and does not wait for it to close.
            RunOnUiThread(() =>
            {
                if (hideParent)
                {
                    _webForm.Hide();
                }
                var argDictionary = new Dictionary<string, object>();
                // The entries of argObject are added to a new dictionary. When argObject is null,
                // the new form still receives an empty dictionary instead of null.
                if (argObject != null)
                    argDictionary.AddRange(argObject);

                WebForm form = null;
                if (address.StartsWith("http://") || address.StartsWith("https://"))
                {
                    form = WebForm.Create("等考平台", address, width, height, argDictionary, name);
                }
                else
                {
                    form = WebForm.CreateLocalFileBaseApplicationPath("等考平台", address, width, height, argDictionary, name);
                }
                if (hideParent)
                {
                    // Only when the parent was hidden: on close the parent is un-minimized, and
                    // unless the child's CloseCase is "DirectExit" it is shown and redrawn. If the
                    // parent is already disposed by then, nothing is done.
                    form.Closed += (sender, args) =>
                    {
                        if (!_webForm.IsDisposed)
                        {
                            // The Closed event is handled where the child form runs, so the
                            // parent's changes are marshalled with Invoke.
                            _webForm.Invoke(new Action(() =>
                            {
                                if (_webForm.WindowState == System.Windows.Forms.FormWindowState.Minimized)
                                {
                                    _webForm.WindowState = System.Windows.Forms.FormWindowState.Normal;
                                }

                                if (form.CloseCase != "DirectExit")
                                {
                                    _webForm.Show();
                                    _webForm.Redraw();
                                }
                            }));
                        }
                    };
                }
                form.Show(_webForm);
            });
        }

        /// <summary>
        /// 打开一个唯一的新窗口，该窗口通过窗口名字来唯一标识,该窗口会阻塞调用方
        /// </summary>
        /// <param name="address"></param>
        /// <param name="name"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="hideParent"></param>
        /// <param name="argDictionary"></param>
        public void OpenNewUniqueDialog(string address, string name, int width, int height, bool hideParent,
            IDictionary<string, object> argDictionary = null)
        {
            // A name is required because uniqueness is decided by WindowName alone. A null or
            // blank name is logged and rejected with an exception.
            if (string.IsNullOrWhiteSpace(name))
            {
                logger.Debug("尝试打开唯一窗口，但是未指定名称");
                throw new Exception("尝试打开唯一窗口，但是未指定名称");
            }

            // 此窗口已存在，不需要重复创建
            if (FindWindowByName(name) != null)
            {
                logger.Debug($"窗口【{name}】已存在");
                return;
            }

            RunOnUiThread(() =>
            {
                if (hideParent)
                {
                    _webForm.Hide();
                }

                WebForm form = null;
                if (address.StartsWith("http://") || address.StartsWith("https://"))
                {
                    form = WebForm.Create("等考平台", address, width, height, argDictionary, name);
                }
                else
                {
                    form = WebForm.CreateLocalFileBaseApplicationPath("等考平台", address, width, height, argDictionary, name);
                }
                if (hideParent)
                {
                    // Unlike OpenNewDialog, this handler has no IsDisposed check and no
                    // "DirectExit" case: each close of the child shows and redraws the parent.
                    form.Closed += (sender, args) =>
                    {
                        _webForm.Invoke(new Action(() =>
                        {
                            if (_webForm.WindowState == System.Windows.Forms.FormWindowState.Minimized)
                            {
                                _webForm.WindowState = System.Windows.Forms.FormWindowState.Normal;
                            }

                            _webForm.Show();
                            _webForm.Redraw();
                        }));
                    };
                }
                form.Show(_webForm);
            });
        }


        /// <summary>
        /// 打开悬浮窗口
        /// </summary>
        public void OpenAppBar()
        {
            RunOnUiThreadAsync(() =>
            {
                // The app bar is created without an owner, so it lives on its own, apart from this
                // form.
                var appBarForm = new FormAppBar(null);
                appBarForm.Show();
            });
        }

        /// <summary>
        /// 打开询问对话框
        /// </summary>
        /// <param name="args"></param>
        public void LayerOpen(IDictionary<string, object> args)
        {
            // The caller's dictionary is changed in place. These options are forced to fixed
            // values before it is passed on to the dialog page.
            args["isOutAnim"] = false;
            args["move"] = false;
            args["shade"] = 0;
            args["anim"] = -1;
            args["shadow"] = 0;
            args["resize"] = false;
            int width = 430;
            int height = 200;
            // The size defaults to 430 by 200. If "area" is a list such as [500, 300], the size
            // becomes 500 by 300, and the list must have at least two entries. A single value such
            // as 600 changes only the width, giving 600 by 200. Values that Numbers.ToInt cannot
            // convert fall back to the current default.
            if (args.ContainsKey("area"))
            {
                Object area = args["area"];
                if (area is IList<object>)
                {
                    var areaList = area as IList<object>;
                    width = Numbers.ToInt(areaList[0], width);
                    height = Numbers.ToInt(areaList[1], height);
                }
                else
                {
                    width = Numbers.ToInt(area, width);
                }
            }

            // For type 2, a string content, or the first element of a list content, is resolved
            // with TranslatePath, so relative page paths are taken relative to the page that is
            // asking.
            if (args.ContainsKey("type") && Numbers.ToInt(args["type"], 0) == 2 && args.ContainsKey("content"))
            {
                var content = args["content"];
                if (content is string)
                {
                    var contentUrl = content as string;
                    args["content"] = TranslatePath(contentUrl);
                }
                else if (content is List<object>)
                {
                    var contentTuple = content as List<object>;
                    contentTuple[0] = TranslatePath((string)contentTuple[0]);
                }
            }
            // A missing title gives "". A title that is not a string gives null, because of the as
            // cast.
            var title = args.ContainsKey("title") ? (args["title"] as string) : "";

            RunOnUiThread(() =>
            {
                // The dialog page receives the whole argument dictionary under the single key
                // "layerArgs".
                var argDictionary = new Dictionary<string, object>()
                {
                    {"layerArgs", args},
                };
                WebForm form = WebForm.CreateLocalFileBaseApplicationPath(title, Business.Pages.ModalDialog(), width, height, argDictionary, null);
                // ShowDialog is modal. Because it runs inside RunOnUiThread, a caller on another
                // thread stays blocked until the dialog closes.
                form.ShowDialog();
            });
        }

        /// <summary>
        /// 更改当前窗口大小，值为宽、高 设置为 -1 则不采用这个值
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void Resize(int width = -1, int height = -1)
        {
            // -1 means "keep this dimension". Given values are converted with
            // UiUtil.DpiSensitivePixel before being applied.
            RunOnUiThread(() =>
            {
                if (width != -1 && height != -1)
                {
                    _webForm.Size = new Size(UiUtil.DpiSensitivePixel(_webForm, width),
                        UiUtil.DpiSensitivePixel(_webForm, height));
                }
                else if (width != -1)
                {
                    _webForm.Width = UiUtil.DpiSensitivePixel(_webForm, width);
                }
                else
                {
                    _webForm.Height = UiUtil.DpiSensitivePixel(_webForm, height);
                }
                // After each resize the form is centered again over its parent.
                _webForm.CenterToParentSafety();
            });
        }

        private string TranslatePath(string url)
        {
            var urlToUse = url;
            if (urlToUse.StartsWith("http://") || urlToUse.StartsWith("https://") ||
                urlToUse.StartsWith("file://"))
            {
                return url;
            }
            ChromiumWebBrowser chromiumWebBrowser = _webForm.GetBrowser();
            // With no browser or no focused frame, the path is returned unchanged.
            var frame = chromiumWebBrowser?.GetFocusedFrame();
            if (frame != null)
            {
                // If the frame URL has no "/", LastIndexOf gives -1 and the prefix is empty, so
                // the url comes back as it is.
                return frame.Url.Substring(0, frame.Url.LastIndexOf("/") + 1) + url;
            }
            return url;
        }

        /// <summary>
        /// 枚举所有打开的窗口
        /// </summary>
        /// <returns></returns>
        public string EnumerateWindows()
        {
            // Builds a JSON array with one object per open WebForm, such as [{"id": ..., "name":
            // ..., "address": ""}]. The address is "" when the form has no browser.
            var windowList = new List<object>();
            // The lock on the Browsers collection keeps out any other code that locks the same
            // object while the list is read.
            lock (WebForm.Browsers)
            {
                foreach (var form in WebForm.Browsers)
                {
                    var windowInfo = new Dictionary<string, object>();
                    windowList.Add(windowInfo);
                    windowInfo.Add("id", form.Id);
                    windowInfo.Add("name", form.WindowName);
                    windowInfo.Add("address", form.GetBrowser()?.Address ?? "");
                }
            }

            return JsonUtils.Serialize(windowList);
        }

        /// <summary>
        /// Returns false only when no window has that id. True means the script was handed to
        /// ExecuteScriptAsync, not that it ran or succeeded.
        /// </summary>
        public bool ExecuteInWindow(string windowId, string script)
        {
            var window = FindWindowById(windowId);
            return ExecuteJs(script, window);
        }

        public bool ExecuteInNamedWindow(string windowName, string script)
        {
            var window = FindWindowByName(windowName);
            return ExecuteJs(script, window);
        }

        private bool ExecuteJs(string script, WebForm window)
        {
            if (window == null) return false;
            RunOnUiThread(() =>
            {
                // The script is queued on the target window's browser, and the call does not wait
                // for a result.
                window.GetBrowser().ExecuteScriptAsync(script);
            });
            return true;
        }

        /// <summary>
        /// Compares with == on strings, which is ordinal and case-sensitive. Returns the first
        /// match in enumeration order, or null when none matches.
        /// </summary>
        private WebForm FindWindowById(string windowId)
        {
            lock (WebForm.Browsers)
            {
                foreach (var form in WebForm.Browsers)
                {
                    if (form.Id == windowId)
                    {
                        return form;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same search as FindWindowById, but on WindowName. With duplicate names the first form
        /// found wins, which OpenNewUniqueDialog relies on to detect an existing window.
        /// </summary>
        private WebForm FindWindowByName(string windowName)
        {
            lock (WebForm.Browsers)
            {
                foreach (var form in WebForm.Browsers)
                {
                    if (form.WindowName == windowName)
                    {
                        return form;
                    }
                }
            }
            return null;
        }

        public void CloseLoading(int index)
        {
            // The index is the one that ShowLoading returned.
            LoadingForm.CloseForm(index);
        }

        public int ShowLoading(string msg = "加载中,请稍等...")
        {
            // ret starts at -1, and the waiting loop below ends only when LoadingForm's callback
            // has stored the real index.
            int ret = -1;
            RunOnUiThreadAsync(() =>
            {
                // The loading form is set up asynchronously. Its callback stores the index and the
                // message before it returns 0.
                LoadingForm.Initialize(new LoadingForm.LoadingAction((form, index) =>
                {
                    ret = index;
                    form.MessageInfo = msg;
                    form.WaitForever(true);
                    return 0;
                }), null, null, null);
            });
            // The calling thread spins until the callback has run, so the method returns the index
            // of the loading form it started.
            SpinWait.SpinUntil(() => ret != -1);
            return ret;
        }

        /// <summary>
        /// 关闭当前窗口，并且在下一次Tick进入回调函数 
        /// </summary>
        /// <param name="address"></param>
        /// <param name="name"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="asDialog"></param>
        /// <param name="windowState"></param>
        public void CloseDialogAndEnterNext(string address, string name, int width, int height, bool asDialog, string windowState)
        {
            RunOnUiThread(() =>
            {
                // The current form is hidden first, the next window is opened through WebForm's
                // static loaders, and only then is the current form closed.
                _webForm.Hide();
                FormWindowState state;
                // Parsed like in OpenNewWindow: a case-insensitive name, with Normal for anything
                // else.
                if (!Enum.TryParse(windowState, true, out state))
                {
                    state = FormWindowState.Normal;
                }
                // As in the dialog methods, only http and https count as remote addresses here.
                if (address.StartsWith("http://") || address.StartsWith("https://"))
                {
                    WebForm.LoadUrl(address, asDialog, width, height, state, name);
                }
                else
                {
                    WebForm.LoadLocalFileBaseApplicationPath(address, asDialog, width, height, state, name);
                }
                _webForm.Close();
            });
        }

        /// <summary>
        /// 重新启动应用
        /// </summary>
        public void RestartApp()
        {
            Utils.Restart();
        }

        /// <summary>
        /// 打开登录窗口
        /// </summary>
        public void OpenLoginWindow()
        {
            // SORT WebForm .formIndex from 
            List<WebForm> orderedForms = new List<WebForm>();
            // Closing a form removes it from Application.OpenForms. The WebForms are therefore
            // copied into a list first, so closing them does not shift the collection being
            // walked.
            for (int i = 0; i < Application.OpenForms.Count; i++)
            {
                if (Application.OpenForms[i] is WebForm form)
                {
                    orderedForms.Add(form);
                }
            }
            // Sorted in ascending Index order, so the loop below handles the highest Index first.
            orderedForms.Sort((a, b) => a.Index - b.Index);

            WebForm loginForm = null;
            // close All WebForm Except Login
            for (int i = orderedForms.Count - 1; i >= 0; i--)
            {
                WebForm form = orderedForms[i];
                // If several forms are named "Login", the last one the loop reaches, which is the
                // one with the lowest Index, becomes loginForm. The others named "Login" are left
                // open.
                if (form != null && form.WindowName == "Login")
                {
                    loginForm = form;
                }
                else if (form != null)
                {
                    // Forms that belong to another thread are closed through BeginInvoke on that
                    // thread. ForceCloseForm clears PreventClose, so a form that blocks closing is
                    // still closed.
                    if (form.InvokeRequired)
                    {
                        form.BeginInvoke(new Action<System.Windows.Forms.Form>(ForceCloseForm), form);
                    }
                    else
                    {
                        ForceCloseForm(form);
                    }
                }
            }

            if (loginForm != null)
            {
                // Activation is queued with BeginInvoke, so it runs after any close requests
                // already posted to the same thread.
                loginForm.BeginInvoke(new Action(() =>
                {
                    loginForm.Activate();
                }));
            }
        }

        /// <summary>
        /// 进入全屏模式
        /// </summary>
        public void FullScreen()
        {
            // Uses Invoke directly, so the caller waits until full-screen mode has been entered.
            _webForm.Invoke(new Action(() =>
            {
                _webForm.EnterFullScreen();
            }));
        }

        /// <summary>
        /// 是否为全屏模式
        /// </summary>
        /// <returns></returns>
        public bool IsFullScreen()
        {
            bool isFullScreen = false;
            _webForm.Invoke(new Action(() =>
            {
                // Read inside Invoke so that IsFullScreenMode is taken on the UI thread before it
                // is returned.
                isFullScreen = _webForm.IsFullScreenMode;
            }));
            return isFullScreen;
        }

        public void ExitFullScreen()
        {
            _webForm.Invoke(new Action(() =>
            {
                _webForm.ExitFullScreen();
            }));
        }

        /// <summary>
        /// 设置对话框结果 需要 windows 窗口已经得到支持
        /// </summary>
        /// <param name="result"></param>
        public void SetResult(string result)
        {
            RunOnUiThread(() =>
            {
                DialogResult dialogResult;
                // Parsed case-insensitively as a DialogResult name, for example "ok" gives OK and
                // "yes" gives Yes. Anything that does not parse gives Cancel. When this form was
                // shown with ShowDialog, assigning DialogResult ends its modal loop.
                if (!Enum.TryParse(result, true, out dialogResult))
                {
                    dialogResult = DialogResult.Cancel;
                }

                _webForm.DialogResult = dialogResult;
            });
        }

        /// <summary>
        /// 选择文件
        /// </summary>
        /// <param name="multiSelect"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public string ChooseFileDialog(bool multiSelect = false, string filter = null)
        {
            // "[]" is the answer when the dialog is cancelled. Otherwise the answer is a JSON
            // array with Path, Name, Ext and Size, in bytes, for each chosen file.
            string result = "[]";
            // The dialog must run on the UI thread. Invoke blocks the calling script thread until
            // the user has chosen files or cancelled.
            _webForm.Invoke(new Action(() =>
            {
                OpenFileDialog openFileDialog = new OpenFileDialog
                {
                    Multiselect = multiSelect,
                    Filter = filter
                };
                DialogResult openFileDialogResult = openFileDialog.ShowDialog();
                switch (openFileDialogResult)
                {
                    case DialogResult.OK:
                    case DialogResult.Yes:
                        List<object> files = new List<object>();
                        foreach (string fileName in openFileDialog.FileNames)
                        {
                            files.Add(new
                            {
                                Path = fileName,
                                Name = Path.GetFileName(fileName),
                                Ext = Path.GetExtension(fileName),
                                Size = new FileInfo(fileName).Length
                            });
                        }
                        result = JsonUtils.Serialize(files);
                        break;
                }
            }));
            return result;
        }

        /// <summary>
        /// 重绘窗体
        /// </summary>
        public void Redraw()
        {
            RunOnUiThread(() =>
            {
                _webForm.Redraw();
            });
        }

        /// <summary>
        /// 打开指定软件
        /// </summary>
        /// <param name="ruledAppName"></param>
        public void OpenApplicationByRuleName(string ruledAppName)
        {
            // Exam mode is taken when ExamEngineWrapper has an instance. In that case the
            // candidate and resource directories come from it, otherwise they come from
            // EEngineWrapper. These lookups run even when the rule name matches no entry.
            bool isExam = !ExamEngineWrapper.IsNoInstance();
            string docPath = isExam ? new ExamEngineWrapper(null).GetKsDirectory() : new EEngineWrapper(null).GetKsDirectory();
            string resPath = isExam ? new ExamEngineWrapper(null).GetActiveItemPaperResourceDirectory() : new EEngineWrapper(null).GetActiveItemPaperResourceDirectory();
            var testParameter = new CBTTestToolParameter();
            testParameter.SetSingleResPath(resPath);
            testParameter.SetSingleDocPath(docPath);
            // Maps each rule name to an action that starts one test tool with the shared
            // parameters. The first three entries update only the resource path. The other five
            // update both the document path and the resource path before Start.
            Dictionary<string, Action> dic = new Dictionary<string, Action>
            {
                {"WINWORD", () =>
                {
                    var t = new CBTTestTool_MSOfficeWord2010();
                    t.UpdateResPath(testParameter);
                    t.Start(testParameter);
                }},
                {"POWERPOINT", () =>
                {
                    var t = new CBTTestTool_MSOfficePowerPoint2010();
                    t.UpdateResPath(testParameter);
                    t.Start(testParameter);
                }},
                {"EXCEL", () =>
                {
                    var t = new CBTTestTool_MSOfficeExcel2010();
                    t.UpdateResPath(testParameter);
                    t.Start(testParameter);
                }},
                {"IE", () =>
                {
                    var t = new CBTTestTool_NEEAMSIESimulator();
                    t.UpdateDocPath(testParameter);
                    t.UpdateResPath(testParameter);
                    t.Start(testParameter);
                }},
                {"OUTLOOK", () =>
                {
                    var t = new CBTTestTool_NEEAMSOfficeOESimulator();
                    t.UpdateDocPath(testParameter);
                    t.UpdateResPath(testParameter);
                    t.Start(testParameter);
                }},
                {"Wps-Word", () =>
                {
                    var t = new CBTTestTool_KSWPSWriter2013();
                    t.UpdateDocPath(testParameter);
                    t.UpdateResPath(testParameter);
                    t.Start(testParameter);
                }},
                {"Wps-Excel", () =>
                {
                    var t = new CBTTestTool_KSWPSSpreadsheets2013();
                    t.UpdateDocPath(testParameter);
                    t.UpdateResPath(testParameter);
                    t.Start(testParameter);
                }},
                {"Wps-PPT", () =>
                {
                    var t = new CBTTestTool_KSWPSPresentition2013();
                    t.UpdateDocPath(testParameter);
                    t.UpdateResPath(testParameter);
                    t.Start(testParameter);
                }},
            };
            // The dictionary uses the default, case-sensitive key comparison, so "excel" does
            // nothing where "EXCEL" starts a tool. Unknown names are ignored without an error.
            if (dic.ContainsKey(ruledAppName))
            {
                dic[ruledAppName]();
            }
        }

        /// <summary>
        /// 获取设备IP地址
        /// </summary>
        /// <returns></returns>
        public string GetIpV4()
        {
            return NetworkUtils.GetIPv4();
        }

        /// <summary>
        /// 关闭进程
        /// </summary>
        /// <param name="name"></param>
        public void KillProcessByName(string name)
        {
            ProcessHelper.KillProcess(name);
        }

        /// <summary>
        /// 启动外部进程
        /// </summary>
        /// <param name="cmd"></param>
        public void OpenProcess(string cmd)
        {
            // Only files under the application folder or the candidates' folder are started.
            var fullPath = Path.GetFullPath(Path.Combine(Application.StartupPath, cmd));
            // The separator added to each folder stops a sibling folder that shares the same
            // prefix, such as "App2" next to "App", from matching. The comparison ignores case.
            // Because GetFullPath collapses "..", an input such as "..\x.exe" resolves outside the
            // application folder and is rejected.
            var folders = new[] { Application.StartupPath, FileSynchronizer.KsFileDirectory };
            if (!folders.Any(folder => fullPath.StartsWith(Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase)))
                throw new UnauthorizedAccessException("Path is outside the application and candidates' directories");
            // The checked full path is started, not the raw cmd text.
            Process.Start(fullPath);
        }

        /// <summary>
        /// 获得当前应用程序完整地址
        /// </summary>
        /// <returns></returns>
        public string GetApplicationPath()
        {
            // The directory of the executable, without a trailing separator.
            return Application.StartupPath;
        }

        /// <summary>
        /// 读取文件 并转换为 DataURL文本
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public string GetFileAsDataURL(string path)
        {
            // Only files under the application folder or the candidates' folder are read.
            path = Path.GetFullPath(Path.Combine(Application.StartupPath, path));
            // Same containment rule as OpenProcess. With StartupPath "C:\App", "data\a.png"
            // becomes "C:\App\data\a.png" and is accepted, while "..\Other\a.png" becomes
            // "C:\Other\a.png" and is rejected. Combine also lets a rooted input replace the base
            // entirely before the check.
            var folders = new[] { Application.StartupPath, FileSynchronizer.KsFileDirectory };
            if (!folders.Any(folder => path.StartsWith(Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase)))
                throw new UnauthorizedAccessException("Path is outside the application and candidates' directories");
            // The whole file is read into memory, Base64-encoded and labelled "application/stream"
            // whatever its real type. Content() gives the data URL text.
            var openFile = new DataURL(Convert.ToBase64String(File.ReadAllBytes(path)), "application/stream");
            return openFile.Content();
        }

        /// <summary>
        /// 弹出文件另存对话框并保持数据
        /// </summary>
        /// <param name="dataUrlString">待存储数据</param>
        /// <param name="defaultFileName">默认文件名</param>
        /// <param name="filter">过滤器</param>
        /// <returns></returns>
        public string OpenFileSaveDialog(string dataUrlString, string defaultFileName = null, string filter = null)
        {
            string fileName = null;
            _webForm.Invoke(new Action(() =>
            {
                // The data URL is parsed before the dialog opens, so its bytes are ready once a
                // file is chosen.
                var dataUrl = new DataURL(dataUrlString);
                var saveFileDialog = new SaveFileDialog
                {
                    FileName = defaultFileName,
                    Filter = filter
                };
                DialogResult openFileDialogResult = saveFileDialog.ShowDialog();
                switch (openFileDialogResult)
                {
                    case DialogResult.OK:
                    case DialogResult.Yes:
                        // SaveFileDialog.OpenFile creates the chosen file, or truncates it if it
                        // exists, before the decoded bytes are written.
                        using (var fileStream = saveFileDialog.OpenFile())
                        {
                            byte[] array = dataUrl.BinaryData;
                            fileStream.Write(array, 0, array.Length);
                        }
                        // Returns the chosen path. If the user cancels, only a warning is logged
                        // and null is returned.
                        fileName = saveFileDialog.FileName;
                        break;
                    default:
                        logger.Warn("User not choice any files");
                        break;
                }
            }));
            return fileName;
        }

        /// <summary>
        /// 解析mark文件所标示的满分分值
        /// </summary>
        /// <param name="markFile"></param>
        /// <param name="fileOperationType"></param>
        /// <returns></returns>
        public double ParseMarkFileFullScore(string markFile, string fileOperationType)
        {
            return MarkUtil.ParseMarkFileFullScore(markFile, fileOperationType);
        }

        /// <summary>
        /// Http-Post 传递数据(发送File与可选的Form数据)
        /// </summary>
        /// <param name="url">请求URL</param>
        /// <param name="headers">请求头信息 Content-Type,Authorization,Accept 等</param>
        /// <param name="form">发送表单</param>
        /// <param name="fileForm">发送文件表单</param>
        public string PostForm(string url, string headers, string form, string fileForm)
        {
            try
            {
                // headers, form and fileForm are each a JSON object that maps strings to strings.
                // A null argument means none. Missing headers become an empty dictionary so that
                // Referer can still be added.
                var jsonHeaders = (headers != null ? JsonUtils.Deserialize<Dictionary<string, string>>(headers) : null);
                var jsonForm = (form != null ? JsonUtils.Deserialize<Dictionary<string, string>>(form) : null);
                var jsonFileForm = (fileForm != null ? JsonUtils.Deserialize<Dictionary<string, string>>(fileForm) : null);

                if (jsonHeaders == null)
                {
                    jsonHeaders = new Dictionary<string, string>();
                }

                // Referer is added with Add. If headers already contains that exact key, Add
                // throws, and the exception is logged and rethrown below.
                jsonHeaders.Add("Referer", "https://oss.example");
                return MMSystem.MMS.Http.HttpUtil.UploadFile(url, jsonForm, jsonFileForm, jsonHeaders);
            }
            catch (Exception ex)
            {
                logger.Warn($"Failed to post form", ex);
                // throw; rethrows the same exception with its original stack, so the caller sees
                // the real failure after it has been logged.
                throw;
            }
        }

        /// <summary>
        /// 取消当前激活的输入法
        /// <remarks>
        /// IE 浏览器对TSF输入法的兼容性不是特别好，有一点小Bug，这个函数可以解决输入框中输入不出汉字的问题
        /// </remarks>
        /// </summary>
        public void DeActiveInputMethod()
        {
            TSFWrapper.DeActiveInputMethod();
        }

        public bool IsFullScreenOrMaximum()
        {
            bool isFull = false;
            RunOnUiThread(() =>
            {
                // The answer rests only on WindowState being Maximized. IsFullScreenMode is not
                // checked.
                isFull = _webForm.WindowState == System.Windows.Forms.FormWindowState.Maximized;
            });
            return isFull;
        }

        public void Focus()
        {
            RunOnUiThread(() =>
            {
                // The form is activated first and then the browser control gets keyboard focus, so
                // typing goes to the page.
                _webForm.Activate();
                _webForm.GetBrowser().Focus();
            });
        }

        /// <summary>
        /// 按照给定的距离调整窗口大小
        /// <remarks>
        /// 如果窗口的大小小于最小大小，或者大于最大大小，则忽略该操作
        /// </remarks>
        /// </summary>
        /// <param name="edge"></param>
        /// <param name="deltaX"></param>
        /// <param name="deltaY"></param>
        public void ResizeWindowBy(int edge, int deltaX, int deltaY)
        {
            // edge is a bit mask: 1 left, 2 top, 4 right, 8 bottom. For example, 9 moves the left
            // edge and the bottom edge together. When both left and right bits are set, the right
            // branch runs later and overrides the left result.
            int c_left = 1;
            int c_top = 2;
            int c_right = 4;
            int c_bottom = 8;

            RunOnUiThread(() =>
            {
                int left = _webForm.Left;
                int top = _webForm.Top;
                int width = _webForm.Width;
                int height = _webForm.Height;
                if ((edge & c_left) != 0)
                {
                    int _r = _webForm.Left;
                    int _w = _webForm.Width;
                    // Moving the left edge keeps the right edge fixed. With Left 100, Width 800
                    // and deltaX -20, left becomes 80 and width becomes 820, so the right edge
                    // stays at 900.
                    left = _r + deltaX;
                    width = _w + (_r - left); //Width改变量=屏幕X-窗体X
                }
                if ((edge & c_right) != 0)
                {
                    left = _webForm.Left;
                    // Moving the right edge keeps Left. With Width 800 and deltaX 30, width
                    // becomes 830.
                    width = _webForm.Width + deltaX;
                }
                if ((edge & c_top) != 0)
                {
                    int _r = _webForm.Top;
                    int _h = _webForm.Height;
                    // Top works like left: top moves by deltaY and the height changes by the
                    // opposite amount, so the bottom edge stays fixed.
                    top = _r + deltaY;
                    height = _h + (_r - top); //Height改变量=屏幕X-窗体X
                }
                if ((edge & c_bottom) != 0)
                {
                    top = _webForm.Top;
                    height = _webForm.Height + deltaY;
                }

                Size max = _webForm.MaximumSize;
                Size min = _webForm.MinimumSize;

                // A bound is checked only when it is not empty, meaning both of its values are not
                // zero. If the new size breaks a bound in either direction, the whole move is
                // dropped and the form keeps its position and size.
                if ((!max.IsEmpty && (width > max.Width || height > max.Height)) || (!min.IsEmpty && (width < min.Width || height < min.Height)))
                {
                    return;
                }

                // The native call uses the handle reference tracked by the constructor, with
                // insert-after set to the null handle and flags 0.
                NativeMessageUtil.SetWindowPos(_webFormHandleRef, NativeMessageUtil.NullHandleRef, left, top, width, height, 0);
            });
        }

        /// <summary>
        /// 按照给定的偏移量，调整窗口的位置
        /// </summary>
        /// <param name="deltaX"></param>
        /// <param name="deltaY"></param>

        public void SetWindowPosBy(int deltaX, int deltaY)
        {
            // Not moved to the UI thread. The new position is the current Location plus the
            // deltas, so (100, 50) with (10, -5) gives (110, 45), and the current width and height
            // are passed with flags 9.
            NativeMessageUtil.SetWindowPos(_webFormHandleRef, NativeMessageUtil.NullHandleRef, _webForm.Location.X + deltaX, _webForm.Location.Y + deltaY, _webForm.Width, _webForm.Height, 9);
        }


        /// <summary>
        /// 按照给定的坐标和大小调整窗口的位置
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>

        public void SetWindowPos(int left, int top, int width, int height)
        {
            // Absolute coordinates in raw pixels, with no DPI conversion unlike Resize. The flags
            // are 0, as in ResizeWindowBy.
            NativeMessageUtil.SetWindowPos(_webFormHandleRef, NativeMessageUtil.NullHandleRef, left, top, width, height,
                0);
        }

        /// <summary>
        /// 调整窗口的位置以适应边界
        /// </summary>
        public void AdjustWindowPosForBounds()
        {
            RunOnUiThread(() =>
            {
                // The minimums start at int.MaxValue and the maximums at 0, so the first screen's
                // working area sets them. The loop then builds the bounding box of all working
                // areas.
                int screenMaxBottom = 0,
                    screenMinTop = int.MaxValue,
                    screenMinLeft = int.MaxValue,
                    screenMaxRight = 0;
                foreach (var screen in Screen.AllScreens)
                {
                    var b = screen.WorkingArea.Bottom;
                    var t = screen.WorkingArea.Top;
                    var l = screen.WorkingArea.Left;
                    var r = screen.WorkingArea.Right;
                    screenMaxBottom = Math.Max(b, screenMaxBottom);
                    screenMaxRight = Math.Max(r, screenMaxRight);
                    screenMinLeft = Math.Min(l, screenMinLeft);
                    screenMinTop = Math.Min(t, screenMinTop);
                }
                // If less than 30 pixels of the form reach into the leftmost area, Left is set to
                // 30 minus the width. A form 800 wide with Right 10 gets Left -770 and Right 30.
                if (_webForm.Right < screenMinLeft + 30)
                {
                    _webForm.Left = -_webForm.Width + 30;
                }
                // The top edge is kept at or below the highest working-area top, so the top of the
                // form stays on a screen.
                if (_webForm.Top < screenMinTop)
                {
                    _webForm.Top = screenMinTop;
                }
                // Keeps at least 30 pixels of the form inside the right edge. With screenMaxRight
                // 1920, a Left of 1900 becomes 1890.
                if (_webForm.Left >= screenMaxRight - 30)
                {
                    _webForm.Left = screenMaxRight - 30;
                }
                // Same rule for the bottom: the top edge may come no closer than 30 pixels to the
                // lowest working-area bottom.
                if (_webForm.Top >= screenMaxBottom - 30)
                {
                    _webForm.Top = screenMaxBottom - 30;
                }
            });
        }

        /// <summary>
        /// 获取窗口大小，高16位存储宽度，底位存储高度
        /// </summary>

        public int ViewPortSize()
        {
            int ret = 0;
            _webForm.Invoke(new Action(() =>
            {
                int w = _webForm.Width;
                int h = _webForm.Height;
                // The outer form size is packed as width << 16 | height. 1280 by 720 gives
                // 83886800, which a script splits as v >> 16 and v & 0xFFFF. A width of 32768 or
                // more makes the int negative, and a height above 65535 loses its upper bits.
                ret = ((w << 16) | ((h & 0xFFFF)));
            }));

            return ret;
        }

        /// <summary>
        /// 获取窗口所在屏幕的工作区域大小
        /// <remarks>
        /// 高16位存储宽度，底位存储高度
        /// </remarks></summary>

        public int WorkingAreaSize()
        {
            int ret = 0;
            _webForm.Invoke(new Action(() =>
            {
                Rectangle workingArea;
                // Screen.FromControl takes the screen that holds the largest part of the form.
                Screen screen = Screen.FromControl(_webForm);
                try
                {
                    workingArea = screen.WorkingArea;
                }
                catch (Exception)
                {
                    // If reading WorkingArea throws, the primary screen's working area is used
                    // instead.
                    workingArea = Screen.PrimaryScreen.WorkingArea;
                }
                int w = workingArea.Width;
                int h = workingArea.Height;
                // Packed like ViewPortSize. A 1920 by 1040 working area gives 125830160.
                ret = ((w << 16) | ((h & 0xFFFF)));
            }));

            return ret;
        }

        /// <summary>
        /// 获取窗口所在屏幕的大小
        /// <remarks>
        /// 高16位存储宽度，底位存储高度
        /// </remarks>
        /// </summary>
        public int ScreenSize()
        {
            int ret = 0;
            _webForm.Invoke(new Action(() =>
            {
                // Uses the full Bounds of the screen, so the result includes space that the
                // working area leaves out.
                Screen screen = Screen.FromControl(_webForm);
                int w = screen.Bounds.Width;
                int h = screen.Bounds.Height;
                ret = ((w << 16) | ((h & 0xFFFF)));
            }));

            return ret;
        }

        /// <summary>
        /// 获取依赖设备的默认窗口大小
        /// <remarks>
        /// 高16位存储宽度，底位存储高度
        /// </remarks>
        /// </summary>
        public int GetDeviceRelativeDefaultWindowSize()
        {
            int ret = 0;
            _webForm.Invoke(new Action(() =>
            {
                Size size = UiUtil.GetDeviceRelativeDefaultWindowSize(_webForm);
                int w = size.Width;
                int h = size.Height;
                // Packed like the other size queries, from the size that UiUtil works out for this
                // form.
                ret = ((w << 16) | ((h & 0xFFFF)));
            }));

            return ret;
        }

        /// <summary>
        /// 拷贝文件到目录
        /// </summary>
        /// <param name="dstDirAbsPath"></param>
        /// <param name="srcFilePath"></param>
        public void CopyFileToDir(string dstDirAbsPath, string srcFilePath)
        {
            // The file keeps its own name in the target directory. File.Copy is called without
            // overwrite, so an existing target makes it throw. CopyFilesToDir deletes existing
            // targets first.
            var dstPath = Path.Combine(dstDirAbsPath, Path.GetFileName(srcFilePath));
            File.Copy(srcFilePath, dstPath);
        }

        /// <summary>
        /// 拷贝文件到目录
        /// </summary>
        /// <param name="dstDirAbsPath"></param>
        /// <param name="srcFilePathList"></param>
        public void CopyFilesToDir(string dstDirAbsPath, string srcFilePathList)
        {
            // srcFilePathList is a JSON array of paths. Each file is copied under its own name. If
            // two sources share a file name, the later one replaces the earlier copy.
            var jsonFilePathList = JsonUtils.Deserialize<List<string>>(srcFilePathList);

            foreach (var filePath in jsonFilePathList)
            {
                var dstPath = Path.Combine(dstDirAbsPath, Path.GetFileName(filePath));
                // An existing target is removed first so that File.Copy, which does not overwrite,
                // can succeed.
                dstPath.EnsureFileDeleted();
                // A failure stops the loop, and files copied earlier in the list stay in place.
                File.Copy(filePath, dstPath);
            }
        }

        public void RedrawBrowser()
        {
            // Asks the CEF host to repaint the page view. This is separate from Redraw, which
            // redraws the WinForms form, and it is not moved to the UI thread.
            _webForm.GetBrowser().GetBrowser().GetHost().Invalidate(PaintElementType.View);
        }

        /// <summary>
        /// 生成QRCode二维码
        /// </summary>
        /// <param name="content"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public string GenerateQRCode(string content, int width, int height)
        {
            // Returns the QR code image as data URL text that a page can use directly as an image
            // source.
            return QrCodeUtil.GenerateQRCodeDataURL(content, width, height).Content();
        }

        /// <summary>
        /// 获取当前设备屏幕的缩放比
        /// </summary>
        /// <returns></returns>
        public double GetDeviceScale()
        {
            return UiUtil.GetScaleFactor();
        }

        public double GetDeviceScaleFactorFromManagedObject()
        {
            return UiUtil.GetScaleFactorFromManagedObject();
        }

        /// <summary>
        /// 获取.NET Framework版本号
        /// </summary>
        /// <returns></returns>
        public string GetDotNetVersion()
        {
            // Environment.Version gives the version of the runtime the process is running on.
            return Environment.Version.ToString();
        }

        /// <summary>
        /// 获取操作系统版本
        /// </summary>
        /// <returns></returns>
        public string GetOSVersion()
        {
            return Environment.OSVersion.ToString();
        }

        /// <summary>
        /// 获取是否是 64-Bit 进程
        /// </summary>
        /// <returns></returns>
        public bool Is64BitProcess()
        {
            return Environment.Is64BitProcess;
        }

        /// <summary>
        /// 获取当前操作系统是否是 64-Bit
        /// </summary>
        /// <returns></returns>
        public bool Is64BitOperatingSystem()
        {
            return Environment.Is64BitOperatingSystem;
        }

        /// <summary>
        /// 获取当前登录用户的名称
        /// </summary>
        /// <returns></returns>
        public string GetUserName()
        {
            return Environment.UserName;
        }

        /// <summary>
        /// 计算机名
        /// </summary>
        /// <returns></returns>
        public String GetMachineName()
        {
            return Environment.MachineName;
        }

        /// <summary>
        /// 获取物理内存大小
        /// </summary>
        /// <returns></returns>
        public String GetPhysicalMemorySize()
        {
            // WMI exists only on Windows; elsewhere the size is unknown, as when it cannot be read.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return "0";
            // Asks WMI for the Capacity of each physical memory module. The query returns one
            // object per module, and their capacities are added up.
            ManagementObjectSearcher mos = new ManagementObjectSearcher();
            mos.Query = new SelectQuery("Win32_PhysicalMemory ", "", new string[] { "Capacity" });

            ManagementObjectCollection moc = mos.Get();
            long capacity = 0;
            foreach (ManagementBaseObject mo in moc)
            {
                // Modules with no Capacity value are skipped. A value that does not parse makes
                // the whole answer "0".
                if (mo.Properties["Capacity"].Value != null)
                {
                    try
                    {
                        capacity += long.Parse(mo.Properties["Capacity"].Value.ToString());
                    }
                    catch
                    {
                        return "0";
                    }
                }
            }
            // Bytes are converted to megabytes. Two modules of 8589934592 bytes each give 16384
            // before Ext.Sub formats the number to 2 places and "MB" is appended.
            return Ext.Sub(capacity / 1024d / 1024d, 2) + "MB";
        }

        /// <summary>
        /// 获取当前屏幕长
        /// </summary>
        /// <returns></returns>
        public int GetCurrentScreenWidth()
        {
            int x = 0;
            RunOnUiThread(() =>
            {
                // Full bounds of the screen the form is mostly on, read synchronously on the UI
                // thread.
                x = Screen.FromControl(_webForm).Bounds.Width;
            });
            return x;
        }

        /// <summary>
        /// 获取当前屏幕高
        /// </summary>
        /// <returns></returns>
        public int GetCurrentScreenHeight()
        {
            int y = 0;
            RunOnUiThread(() =>
            {
                y = Screen.FromControl(_webForm).Bounds.Height;
            });
            return y;
        }

        /// <summary>
        /// 打印调试信息
        /// </summary>
        /// <param name="msg"></param>
        public void Debug(string msg)
        {
            // Debug, Info, Warn and Error each pass the page's message to the shared class logger
            // at the matching level.
            logger.Debug(msg);
        }

        /// <summary>
        /// 打印调试信息
        /// </summary>
        /// <param name="msg"></param>
        public void Info(string msg)
        {
            logger.Info(msg);
        }

        public void Warn(string msg)
        {
            logger.Warn(msg);
        }


        public void Error(string msg)
        {
            logger.Error(msg);
        }

        public void PreventWindowClose(bool prevent)
        {
            _webForm.Invoke(new Action(() =>
            {
                // Sets the WebForm flag that is meant to stop the form from closing.
                // ForceCloseForm clears the same flag before it closes a form.
                _webForm.PreventClose = prevent;
            }));
        }

        public string UploadFileToOSS(string remoteFileName, string localFilePath)
        {
            // The result is serialized as JSON. On success, Code is 0 and Data holds the upload
            // result. On failure, Code is -1 and Message holds the exception text, so upload
            // errors come back in the JSON instead of being thrown.
            NativeCallResult<string> result = new NativeCallResult<string>();
            try
            {
                result.Data = AliOss.Instance.UploadLocalFile(remoteFileName, localFilePath);
                result.Code = 0;
            }
            catch (Exception ex)
            {
                result.Code = -1;
                result.Message = ex.Message;
            }
            return JsonUtils.Serialize(result);
        }

        public string SyncRemoteRes(string url, string localFile)
        {
            try
            {
                // Both the URL and the local file are required. A null or blank value throws, and
                // the exception is logged and rethrown.
                if (string.IsNullOrWhiteSpace(url) || string.IsNullOrWhiteSpace(localFile))
                    throw new Exception("URL and Local File Can't be null !");
                var dirName = Path.GetDirectoryName(localFile);
                if (!Directory.Exists(dirName))
                {
                    Directory.CreateDirectory(dirName);
                }
                // FileMode.Create truncates an existing file before the download is written, so a
                // failed sync can leave it empty or partly written.
                using (var outputStream = new FileStream(localFile, FileMode.Create))
                {
                    FileSynchronizer.Sync(url, outputStream);
                }
                // Returns the absolute path of the written file, resolved against the current
                // directory when localFile is relative.
                return Path.GetFullPath(localFile);
            }
            catch (Exception e)
            {
                logger.Warn("JSBridge file sync failed ", e);
                throw;
            }
        }

        /// <summary>
        /// 对于指定的字符串进行 gzip 压缩
        /// </summary>
        public string GzipCompress(string contentToCompress)
        {
            // The text is encoded as UTF-8, gzip-compressed and Base64-encoded, so the result can
            // travel as a JavaScript string.
            return Convert.ToBase64String(Gzip.Compress(contentToCompress, "UTF-8"));
        }

        public string GzipDecompress(string contentToDecompress)
        {
            // Reverses GzipCompress: Base64 decoding, then decompression, then UTF-8 decoding.
            // Input that is not valid Base64 throws a FormatException.
            return Gzip.Decompress(Convert.FromBase64String(contentToDecompress), "UTF-8");
        }

        public string GetFileInfo(string filePath)
        {
            NativeCallResult<object> result = new NativeCallResult<object>();
            try
            {
                string fileExt = Path.GetExtension(filePath);
                FileInfo fileInfo = new FileInfo(filePath);
                string fileName = fileInfo.Name;
                string fullPath = fileInfo.FullName;
                long fileSize = fileInfo.Length;
                // The SHA-1 is computed over the whole file, read into memory at once.
                string sha1 = EncryptHelper.EncryptSHA1(File.ReadAllBytes(filePath));
                result.Data = new
                {
                    ext = fileExt,
                    name = fileName,
                    path = fullPath,
                    size = fileSize,
                    sha1 = sha1
                };
            }
            catch (Exception ex)
            {
                // On failure, Code is -1 and Message holds the exception text. The failure is
                // logged and not thrown, so the caller always gets JSON back.
                result.Message = ex.Message;
                result.Code = -1;
                logger.Warn($"Can't read file info {filePath}", ex);
            }
            return JsonUtils.Serialize(result);
        }

        public void SetSystemTime(string timestamp)
        {
            // timestamp is a decimal count of milliseconds. Text that is not a number makes
            // long.Parse throw.
            var timestampMilliseconds = long.Parse(timestamp);
            // The clock is changed only when it differs by more than 3000 ms. A local 1000000
            // against a server 1004000 differs by 4000, so it is adjusted, while a difference of
            // 2000 is left alone.
            if (Math.Abs(DateUtil.Timestamp(DateTime.Now) - timestampMilliseconds) > 3 * 1000)
            {
                logger.Debug("JSBridge 本地时间与服务器时间相差较大，执行调整");
                WinTime.SetLocalTimeEx(DateUtil.ToDateTime(timestampMilliseconds));
            }
            else
            {
                logger.Debug("JSBridge 本地时间与服务器时间相差较小，无需调整");
            }
        }

        public string ZipTo(string sourcePath, string desZipFileName)
        {
            // The archive is written to the user's temp folder under the given name, and that path
            // is returned for later use, such as an upload.
            var tempZipFilePath = Path.Combine(Path.GetTempPath(), desZipFileName);
            WinzipCompressHandler.Instance.CompressArchive(tempZipFilePath, sourcePath, null, null, CompressArchiveSettings.Default);
            return tempZipFilePath;
        }

        /// <summary>
        /// 启动文件服务，用于本机测试文件上传
        /// </summary>
        public void StartFileUploadServer()
        {
            FIleServer.StartFileServer();
        }

        public void LogDebug(string content)
        {
            // Same as Debug. LogInfo, LogError and LogWarn likewise match Info, Error and Warn.
            logger.Debug(content);
        }

        public void LogInfo(string content)
        {
            logger.Info(content);
        }

        public void LogError(string content)
        {
            logger.Error(content);
        }

        public void LogWarn(string content)
        {
            logger.Warn(content);
        }

        #endregion

        internal static void ForceCloseForm(System.Windows.Forms.Form form)
        {
            // PreventClose is cleared on WebForms so that this flag does not hold back the Close
            // request. Any other form is simply closed.
            WebForm webForm = form as WebForm;
            if (webForm != null)
            {
                webForm.PreventClose = false;
            }
            form.Close();
        }
    }
}
