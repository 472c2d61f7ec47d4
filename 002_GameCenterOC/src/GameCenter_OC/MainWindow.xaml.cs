/*
 * Runs as a hidden window that drives processor ratio tuning through the overclocking library and
 * talks to another window through Win32 messages. On load it hides itself, initializes the
 * library, and records the IDs and values of the per-active-core ratio controls and the processor
 * core ratio control. It then sleeps five seconds and sends a success or failure code to the
 * window whose title App passed in. After that, a hook on its window procedure applies ratios
 * carried in wParam, restores per-core defaults, or sends a final code and closes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using GameCenter;
using Intel.Overclocking.SDK;
using Intel.Overclocking.SDK.Tuning;

namespace GameCenter_OC {
    /// <summary>
    ///     MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class MainWindow : Window {
        [DllImport( "user32.dll" )]
        private static extern int SendMessage( IntPtr hwnd, uint wMsg, IntPtr wParam, IntPtr lParam );

        [DllImport( "user32.dll", CharSet = CharSet.Auto, SetLastError = true )]
        private static extern uint RegisterWindowMessage( string lpString );

        [DllImport( "user32.dll" )]
        private static extern IntPtr FindWindow( string lpClassName, string lpWindowName );

        [DllImport( "user32.dll" )]
        private static extern IntPtr GetForegroundWindow();

        private uint MSG_SHOW = RegisterWindowMessage( "PELRAVEL" );
        private IntelOverclockingLibrary ocLibrary;
        /// <summary>
        /// Fallback ratios, kept until InitializeIntelOverClock replaces them from a control with
        /// the matching name; any core count with no such control keeps its fallback.
        /// </summary>
        private decimal ActiveCoreValue_1 = 36;
        private decimal ActiveCoreValue_2 = 34;
        private decimal ActiveCoreValue_3 = 34;
        private decimal ActiveCoreValue_4 = 32;

        /// <summary>
        /// ID of the control named processor core ratio; it stays 0 if no such control is found.
        /// </summary>
        private uint OC_ID;
        private decimal OC_Value;

        private uint ActiveCoreID_1;
        private uint ActiveCoreID_2;
        private uint ActiveCoreID_3;
        private uint ActiveCoreID_4;

        private decimal DefaultCoreValue_1 = 36;
        private decimal DefaultCoreValue_2 = 34;
        private decimal DefaultCoreValue_3 = 34;
        private decimal DefaultCoreValue_4 = 32;
        private decimal overClockValue = 37;

        private bool isReadyIntelOverClock;

        /// <summary>
        /// Handle found by a fixed window title on load and passed as wParam in every report;
        /// IntPtr.Zero if no window has that title.
        /// </summary>
        private IntPtr hWnd = IntPtr.Zero;
        private string windowTitle = "";

        public MainWindow() {
            InitializeComponent();
            Loaded += new RoutedEventHandler( MainWindow_Loaded );
        }

        public string WindowTitle {
            get { return windowTitle; }
            set { windowTitle = value; }
        }

        /// <summary>
        /// Hide runs before initialization, so the window is not shown while the library loads, and
        /// the five-second wait in sendMessage runs on this UI thread.
        /// </summary>
        private void MainWindow_Loaded( object sender, RoutedEventArgs e ) {
            hWnd = FindWindow( null, "Dragon Gaming Center OC" );
            Hide();
            InitializeIntelOverClock();
        }

        /// <summary>
        /// The hook is attached here because the native handle exists by now, so PresentationSource
        /// can return it.
        /// </summary>
        protected override void OnSourceInitialized( EventArgs e ) {
            base.OnSourceInitialized( e );
            var source = PresentationSource.FromVisual( this ) as HwndSource;
            source.AddHook( new HwndSourceHook( WndProc ) );
        }

        private IntPtr WndProc( IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled ) {
            // Each handler acts only if at least one available control has a name, and the loop
            // stops at the first such control, so the work happens once. wParam is read as the
            // ratio; for example, 40 tunes the processor core ratio control to 40.
            if ( msg == 0x4EB6 ) // buffer 1
            {
                List<ClientTuningControl> availableControl = ocLibrary.TuningLib.GetAvailableControls();
                foreach ( ClientTuningControl clientTuningControl in availableControl ) {
                    if ( clientTuningControl.Name != null ) {
                        overClockValue = (long) wParam;
                        Tune( OC_ID, overClockValue );
                        break;
                    }
                }
            } else if ( msg == 0x4EB7 ) // buffer 1 active reset
            {
                List<ClientTuningControl> availableControl = ocLibrary.TuningLib.GetAvailableControls();
                foreach ( ClientTuningControl clientTuningControl in availableControl ) {
                    if ( clientTuningControl.Name != null ) {
                        Tune( ActiveCoreID_1, DefaultCoreValue_1 );
                        Tune( ActiveCoreID_2, DefaultCoreValue_2 );
                        Tune( ActiveCoreID_3, DefaultCoreValue_3 );
                        Tune( ActiveCoreID_4, DefaultCoreValue_4 );
                        break;
                    }
                }
            } else if ( msg == 0x4EB8 ) // buffer 2
            {
                List<ClientTuningControl> availableControl = ocLibrary.TuningLib.GetAvailableControls();
                foreach ( ClientTuningControl clientTuningControl in availableControl ) {
                    if ( clientTuningControl.Name != null ) {
                        // Applies the new ratio only while at least one recorded per-core value is
                        // below 37. With the fallbacks 36, 34, 34 and 32 the first test already
                        // passes; if all four are 37 or higher, the message is ignored.
                        if ( ActiveCoreValue_1 < 37 || ActiveCoreValue_2 < 37 || ActiveCoreValue_3 < 37 ||
                             ActiveCoreValue_4 < 37 ) {
                            overClockValue = (long) wParam;
                            Tune( OC_ID, overClockValue );
                        }
                        break;
                    }
                }
            }
            // Checked apart from the chain above: it reports with the false code, removes the hook
            // and closes. Returning zero with handled left false lets every message go on to
            // normal processing.
            if ( msg == 0x4EB9 ) // exit
            {
                sendMessage( false );
                HwndSource source = PresentationSource.FromVisual( this ) as HwndSource;
                if ( source != null )
                    source.RemoveHook( new HwndSourceHook( WndProc ) );
                Close();
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Returns the flag the library sets through its out parameter; the calls here ignore it.
        /// </summary>
        private bool Tune( uint id, decimal value ) {
            bool useValueProvided;
            ocLibrary.TuningLib.Tune( id, value, out useValueProvided );
            return useValueProvided;
        }

        /// <summary>
        /// Matches the family name without regard to case; a library error is logged and counts as
        /// not Skylake.
        /// </summary>
        private bool IsSkylake() {
            try {
                string processorFamily = ocLibrary.SystemInfoLib.Processor.ProcessorFamily();
                if ( processorFamily != null && processorFamily.ToLower().Contains( "skylake" ) )
                    return true;
            }
            catch ( Exception ex ) {
                Helpers.Log( "Getting ProcessorFamily failed. " + Environment.NewLine + ex.Message );
            }
            return false;
        }

        /// <summary>
        /// Reports support only when the library says processor cores are tunable; an exception is
        /// logged and treated as unsupported.
        /// </summary>
        private bool IsSupportedOverclock() {
            try {
                var monitoringLib = ocLibrary.MonitoringLib;
                ITuningLibrary tuningLib = ocLibrary.TuningLib;
                if ( !tuningLib.IsProcessorCoreTunable() )
                    return false;
            }
            catch ( Exception ex ) {
                Helpers.Log( "Getting IsProcessorCoreTunable() failed. " + Environment.NewLine + ex.Message );
                return false;
            }
            Helpers.Log( "IsSupportedOverclock() returns TRUE" );
            return true;
        }

        /// <summary>
        /// Both checks must pass before any controls are read. Names are compared in lower case, so
        /// "4 Active Cores" still matches. When either check fails, the false code is sent and no
        /// IDs are recorded.
        /// </summary>
        private void InitializeIntelOverClock() {
            if ( ocLibrary == null ) {
                ocLibrary = new IntelOverclockingLibrary();
                ocLibrary.Initialize();
            }
            if ( ocLibrary == null )
                Helpers.Log( "ocLibrary is still null after Initialize()" );
            if ( IsSkylake() && IsSupportedOverclock() ) {
                List<ClientTuningControl> availableControl = ocLibrary.TuningLib.GetAvailableControls();
                foreach ( ClientTuningControl clientTuningControl in availableControl ) {
                    if ( clientTuningControl.Name != null ) {
                        if ( "1 active core" == clientTuningControl.Name.ToLower() ) {
                            ActiveCoreID_1 = clientTuningControl.Id;
                            ActiveCoreValue_1 = clientTuningControl.ActiveValue;
                            DefaultCoreValue_1 = clientTuningControl.DefaultValue;
                        }
                        if ( "2 active cores" == clientTuningControl.Name.ToLower() ) {
                            ActiveCoreID_2 = clientTuningControl.Id;
                            ActiveCoreValue_2 = clientTuningControl.ActiveValue;
                            DefaultCoreValue_2 = clientTuningControl.DefaultValue;
                        }
                        if ( "3 active cores" == clientTuningControl.Name.ToLower() ) {
                            ActiveCoreID_3 = clientTuningControl.Id;
                            ActiveCoreValue_3 = clientTuningControl.ActiveValue;
                            DefaultCoreValue_3 = clientTuningControl.DefaultValue;
                        }
                        if ( "4 active cores" == clientTuningControl.Name.ToLower() ) {
                            ActiveCoreID_4 = clientTuningControl.Id;
                            ActiveCoreValue_4 = clientTuningControl.ActiveValue;
                            DefaultCoreValue_4 = clientTuningControl.DefaultValue;
                        }
                        if ( clientTuningControl.Name.ToLower() == "processor core ratio" )
                            OC_ID = clientTuningControl.Id;
                    }
                }
                sendMessage( true );
                Helpers.Log( "Readly Intel OverClock" );
            } else {
                sendMessage( false );
                Helpers.Log( "Error" );
            }
        }

        /// <summary>
        /// Waits five seconds, then looks up the receiving window by WindowTitle. True and false
        /// send different codes. If no window has that title, or sending throws, a third code is
        /// sent instead, with the stored hWnd as wParam.
        /// </summary>
        private void sendMessage( bool value ) {
            Thread.Sleep( 5000 );
            IntPtr mainWindowHandle = FindWindow( null, WindowTitle );
            if ( mainWindowHandle != IntPtr.Zero ) {
                try {
                    if ( value )
                        SendMessage( mainWindowHandle, 0x2EEF, hWnd, IntPtr.Zero );
                    else
                        SendMessage( mainWindowHandle, 0x8A7, hWnd, IntPtr.Zero );
                }
                catch ( Exception ) {
                    SendMessage( mainWindowHandle, 0x55FF, hWnd, IntPtr.Zero );
                }
            } else
                SendMessage( mainWindowHandle, 0x55FF, hWnd, IntPtr.Zero );
        }
    }
}
