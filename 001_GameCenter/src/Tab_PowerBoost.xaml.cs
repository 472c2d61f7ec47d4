/*
 * Polls two embedded-controller bytes through MemoryIO.MemoryAccess every 500 ms while the tab is
 * loaded, and shows them as ready/unready and on/off images. The constructor picks one of two tick
 * handlers. Each handler reads a value as a hex string, parses its last byte, and sets the ability
 * and pressed flags. Only every second tick pushes these flags to the UI, so a press seen on
 * either tick of a pair is still shown. SetHybridPowerThreshold writes the enable bit and
 * threshold back into the 08C5 byte.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Shapes;
using System.Windows.Controls.Primitives;


namespace GameCenter
{
    /// <summary>
    /// Interaction logic for Tab_PowerBoost.xaml
    /// </summary>
    public partial class Tab_PowerBoost : UserControl, Tab_BaseInterface
    {
        /// <summary>
        /// Both addresses are read with the same length, and each parser uses only characters 6–7
        /// of the returned hex string as its byte.
        /// </summary>
        private const UInt32 MEMORY_START_ADDRESS_08C5 = 0xFC0008C5;
        private const UInt32 MEMORY_START_ADDRESS_08C6 = 0xFC0008C6;
        private const UInt32 MEMORY_READ_WRITE_LENGTH = 0x04;
        private const int HP_ON = 95;
        private const int HP_OFF = 5;
        private MemoryIO.MemoryAccess m_MemIO = null;
        private int iC6 = 0;
        private int iC5 = 0;
        private int signbit = 0;
        /// <summary>
        /// Latched to true when a press is seen and cleared only after the press has been drawn, so
        /// it can outlive the tick that saw it.
        /// </summary>
        private bool m_bHpStatus = false; // init status is inactive
        private bool m_bIsEnabledHybridPowerThreshold = true;
        private bool m_bPowerBoostAbility = false;
        /// <summary>
        /// Alternates between 0 and 1 on each tick, so the UI refresh runs once per two 500 ms
        /// ticks, about once a second.
        /// </summary>
        private int m_iTimerFlag = 0;
        /// <summary>
        /// Caches the last status drawn. Because it starts false, an initial false status leaves
        /// the on/off images untouched.
        /// </summary>
        private bool m_bPreviousHpStatus = false;
        private string ECRAM = "";
        private string sC6 = "";
        private string sC5 = "";

        public DispatcherTimer dispatcherTimer;
        private int m_iHybridPowerThreshold = 0;
        //keyboard
        private bool m_bIsPlaying;
        private Settings m_settings;
        /// <summary>
        /// The event is a tunnelling event registered with the interface type as its owner, and the
        /// explicit interface event below maps onto it.
        /// </summary>
        public static readonly RoutedEvent EvbeNexEvent = EventManager.RegisterRoutedEvent("Tab_PowerBoost", RoutingStrategy.Tunnel, typeof(RoutedEventHandler), typeof(Tab_BaseInterface));
        event RoutedEventHandler Tab_BaseInterface.EvbeNexEvent
        {
            add { AddHandler(EvbeNexEvent, value); }
            remove { RemoveHandler(EvbeNexEvent, value); }
        }



        public Tab_PowerBoost(bool IsOldHybridPowerDefinition)
        {
            // Required to initialize variables
            InitializeComponent();
            m_MemIO = new MemoryIO.MemoryAccess();

            dispatcherTimer = new DispatcherTimer();
            // 500 ms between reads. The timer is created here but only runs between the Loaded and
            // Unloaded handlers.
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            if (IsOldHybridPowerDefinition)
                dispatcherTimer.Tick += new EventHandler(dispatcherTimerTick_Old);
            else
                dispatcherTimer.Tick += new EventHandler(dispatcherTimerTick_New);

        }//End Tab_PowerBoost()

        private void UserControl_Loaded_1(object sender, RoutedEventArgs e)
        {
            dispatcherTimer.Start();
            this.Visibility = Visibility.Visible;
        }

        private void UserControl_Unloaded_1(object sender, RoutedEventArgs e)
        {
            dispatcherTimer.Stop();
            this.Visibility = Visibility.Collapsed;
        }

        private void dispatcherTimerTick_Old(object sender, EventArgs e)
        {
            HybridPowerDefinition_Old();
        }
        private void dispatcherTimerTick_New(object sender, EventArgs e)
        {
            HybridPowerDefinition_New();
        }

        private void SetHybridPowerThreshold()
        {
            ECRAM = m_MemIO.Read(MEMORY_START_ADDRESS_08C5, MEMORY_READ_WRITE_LENGTH);
            // Keeps the first six characters and replaces the last byte with bit 7 as the enable
            // flag plus the threshold. For example, enabled with threshold 20 gives 128+20=148,
            // written as "94". The threshold must stay in 0–127 so the byte stays two hex digits.
            string newECRAM = ECRAM.Substring(0, 6) + string.Format("{0:X2}", ((m_bIsEnabledHybridPowerThreshold ? 128 : 0) + m_iHybridPowerThreshold));
            m_MemIO.Write(MEMORY_START_ADDRESS_08C5, MEMORY_READ_WRITE_LENGTH, newECRAM);
        }

        /// <summary>
        /// Hybrid Power New definition
        /// </summary>
        private void HybridPowerDefinition_New()
        {
            // Parsing Address 08C5
            ECRAM = m_MemIO.Read(MEMORY_START_ADDRESS_08C5, MEMORY_READ_WRITE_LENGTH);
            // The read string must be at least 8 characters long, or Substring throws.
            sC5 = ECRAM.Substring(6, 2);
            // Parses the two hex digits in base 16. For example, "A3" gives 163: bit 7 is set, so
            // the threshold is enabled with value 35.
            iC5 = Convert.ToInt16(sC5, 16);

            // Hybrid Power Threshold On/off
            if ((iC5 >> 7) == 1) m_bIsEnabledHybridPowerThreshold = true;
            else m_bIsEnabledHybridPowerThreshold = false;

            // Hybrid Power Threshold
            m_iHybridPowerThreshold = iC5 & 127;

            // Parsing Address 08C6
            ECRAM = m_MemIO.Read(MEMORY_START_ADDRESS_08C6, MEMORY_READ_WRITE_LENGTH);
            sC6 = ECRAM.Substring(6, 2);
            iC6 = Convert.ToInt16(sC6, 16);

            // HP button can be pressed or not
            signbit = iC6 >> 7;
            // Bit 7 of the 08C6 byte marks the boost as available. For example, 0x81 gives signbit
            // 1.
            if (signbit == 1)
            {
                m_bPowerBoostAbility = true;//Hybrid Power ready
            }
            else
            {
                m_bPowerBoostAbility = false;//Hybrid Power not ready
            }
            //HP button pressed or not
            iC6 &= 0x01;
            // In the new layout only bit 0 means pressed, and it counts only while the ready bit
            // is set. So 0x81 latches a press, but 0x01 does not.
            if ((iC6 > 0) && (signbit == 1))
            {
                m_bHpStatus = true;
            }

            // The UI is touched only on the second tick of each pair. The first tick just arms the
            // flag.
            if(m_iTimerFlag == 1)
            {
                // Assumes the first child of the panel is a Rectangle. It is removed and re-added
                // at the end, so it ends up as the last child after its height changes.
                Rectangle rectangle = uxShowStackPanel.Children[0] as Rectangle;
                uxShowStackPanel.Children.Remove(rectangle);

                m_iTimerFlag = 0;
                UI_ChangePowerBoostAbilityStatus();
                UI_ChangePowerBoostStatus(m_bHpStatus);
                if (m_bHpStatus == true)
                {
                    // 238 marks a press and 10 marks no press. The latch is cleared only here,
                    // once the press has been drawn.
                    rectangle.Height = 238;
                    m_bHpStatus = false;
                }
                else
                {
                    rectangle.Height = 10;
                }
                uxShowStackPanel.Children.Add(rectangle);
            }
            else
            {
                m_iTimerFlag = 1;
            }
        }//End HybridPowerDefinition_New()


        /// <summary>
        /// Hybrid Power Old definition
        /// </summary>
        private void HybridPowerDefinition_Old()
        {
            ///Get EC Value
            ECRAM = m_MemIO.Read(MEMORY_START_ADDRESS_08C6, MEMORY_READ_WRITE_LENGTH);
            sC6 = ECRAM.Substring(6, 2);
            iC6 = Convert.ToInt16(sC6, 16);

            //HP button can be pressed or not
            signbit = iC6 >> 7;
            if (signbit == 1)
            {
                m_bPowerBoostAbility = true;//Hybrid Power ready
            }
            else
            {
                m_bPowerBoostAbility = false;//Hybrid Power not ready
            }

            //HP button pressed or not
            iC6 &= 0x7f;

            // In the old layout any of the low seven bits counts as pressed while ready. For
            // example, 0x84 latches a press but 0x04 does not.
            if ((iC6 > 0) && (signbit == 1))
            {
                m_bHpStatus = true;
            }
            // Same two-tick rhythm as the new definition, but without the rectangle height
            // indicator.
            if (m_iTimerFlag == 1)
            {
                m_iTimerFlag = 0;
                UI_ChangePowerBoostAbilityStatus();
                UI_ChangePowerBoostStatus(m_bHpStatus);
                if (m_bHpStatus == true)
                {
                    m_bHpStatus = false;
                }
            }
            else
            {
                m_iTimerFlag = 1;
            }

        }//End HybridPowerDefinition_Old()








        private void UI_ChangePowerBoostAbilityStatus()
        {
            // Exactly one of the ready/unready images is visible at a time.
            if (m_bPowerBoostAbility)
            {
                image_pbAbilityStatus_Ready.Visibility = Visibility.Visible;
                image_pbAbilityStatus_Unready.Visibility = Visibility.Collapsed;
            }
            else
            {
                image_pbAbilityStatus_Ready.Visibility = Visibility.Collapsed;
                image_pbAbilityStatus_Unready.Visibility = Visibility.Visible;
            }

        }


        /// <summary>
        /// To show HP button pressed or not
        /// </summary>
        /// <param name="status">HP button on or off</param>
        private void UI_ChangePowerBoostStatus(bool status)
        {
            // Only a change from the cached status swaps the images, so repeated equal values do
            // no UI work.
            if (m_bPreviousHpStatus != status)
            {
                if (status)
                {
                    image_pbStatus_On.Visibility = Visibility.Visible;
                    image_pbStatus_Off.Visibility = Visibility.Collapsed;
                }
                else
                {
                    image_pbStatus_On.Visibility = Visibility.Collapsed;
                    image_pbStatus_Off.Visibility = Visibility.Visible;
                }

                m_bPreviousHpStatus = status;
            }
        }//End UI_ChangePowerBoostStatus()


        /// <summary>
        /// These interface members have empty bodies, so this tab has no settings to save or
        /// restore.
        /// </summary>
        public void SaveXMLInformation()
        {
        }

        public void SaveSystemDefault()
        {
        }

        public void ChangeSystemValue()
        {
        }

        public void RestoreSystemDefault()
        {
        }

        public bool M_bIsPlaying
        {
            get
            {
                return m_bIsPlaying;
            }
            set
            {
                m_bIsPlaying = value;
            }
        }

        public Settings Settings
        {
            get
            {
                return m_settings;
            }
            set
            {
                m_settings = value;
            }
        }

        public string ProcessFilePath
        {
            get
            {
                return processFilePath;
            }
            set
            {
                processFilePath = value;
            }
        }

        /// <summary>
        /// A fixed name is returned, whatever the state of the tab.
        /// </summary>
        public String MenuName
        {
            get
            {
                return "PowerBoost";
            }
        }


        private string processFilePath;
    }
}
