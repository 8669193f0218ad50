/*
 * Translates digital and serial signals into text commands for a serially attached device with two
 * selectable hosts, and turns the device's replies back into feedback outputs.
 * LogosSplusInitialize builds every signal object and binds the push, change and serial handlers;
 * FunctionMain then seeds defaults and queries firmware and host. Each command handler writes one
 * carriage-return-terminated string to TX__DOLLAR__ and starts a 3 s wait that clears
 * DEVICE_DETECTED_FB unless a reply frame arrives first. The RX__DOLLAR__ handler splits incoming
 * text on "\n\r", sends event frames to PARSEEVENT and gathers other frames in TOGGLE_RESPONSE
 * until one contains ACK, then hands the block to PARSERESPONSE. The GPI mode text lives in the
 * NVRAM structure and FunctionMain reads it back at start.
 */
using System;
using System.Linq;
using Crestron.SimplSharp;                          				// For Basic SIMPL# Classes

using Crestron;
using Crestron.Logos;

using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp.CrestronIO;

namespace UserModule_ZALLATRA
{
    /// <summary>
    /// Signal objects, working strings and the wait delegates are per-instance fields that are
    /// filled in LogosSplusInitialize. Every handler is bound only at the end of that method, so no
    /// handler runs against an unassigned field.
    /// </summary>
    public class UserModuleClass_ZALLATRA : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        /// <summary>
        /// Input signal indices. The two three-element input arrays take consecutive slots from
        /// their base. GET_DEVICE_CURENT uses 11, 12 and 13, and GET_HUB_POWERSTATUS uses 14, 15
        /// and 16, so 12, 13, 15 and 16 have no constant of their own.
        /// </summary>
        const uint SELECT_HOST_NONE__DigitalInput__ = 0;
        const uint SELECT_HOST_PC1__DigitalInput__ = 1;
        const uint SELECT_HOST_PC2__DigitalInput__ = 2;
        const uint SET_MANUAL_SWITCH_MODE__DigitalInput__ = 3;
        const uint ENABLE_EVENT_FB__DigitalInput__ = 4;
        const uint BUTTON_LOCK__DigitalInput__ = 5;
        const uint SET_GPI_MODE__DigitalInput__ = 6;
        const uint GET_FIRMWARE__DigitalInput__ = 7;
        const uint GET_LAST_SWITCH_CAUSE__DigitalInput__ = 8;
        const uint RESET_TOGGLE__DigitalInput__ = 9;
        const uint FACTORY_DEFAULT__DigitalInput__ = 10;
        const uint GET_DEVICE_CURENT__DigitalInput__ = 11;
        const uint GET_HUB_POWERSTATUS__DigitalInput__ = 14;
        /// <summary>
        /// RX__DOLLAR__ is the only serial input, at index 0.
        /// </summary>
        const uint RX__DOLLAR____AnalogSerialInput__ = 0;
        /// <summary>
        /// Digital output indices 0 to 6, one per feedback output.
        /// </summary>
        const uint HOST_NONE_FB__DigitalOutput__ = 0;
        const uint HOST_PC1_FB__DigitalOutput__ = 1;
        const uint HOST_PC2_FB__DigitalOutput__ = 2;
        const uint OVER_CURRENT_FB__DigitalOutput__ = 3;
        const uint POWER_MODE_5V_FB__DigitalOutput__ = 4;
        const uint POWER_MODE_12V_FB__DigitalOutput__ = 5;
        const uint DEVICE_DETECTED_FB__DigitalOutput__ = 6;
        /// <summary>
        /// String output indices. DEVICE_CURRENT_FB occupies 5 to 7 and HUB_POWER_STATUS_FB
        /// occupies 8 to 10 from their bases, so 6, 7, 9 and 10 have no named constant.
        /// </summary>
        const uint GPI_MODE_FB__AnalogSerialOutput__ = 0;
        const uint FIRMWARE_FB__AnalogSerialOutput__ = 1;
        const uint LAST_SWITCHING_CAUSE_FB__AnalogSerialOutput__ = 2;
        const uint EVENTDATA_FB__AnalogSerialOutput__ = 3;
        const uint TX__DOLLAR____AnalogSerialOutput__ = 4;
        const uint DEVICE_CURRENT_FB__AnalogSerialOutput__ = 5;
        const uint HUB_POWER_STATUS_FB__AnalogSerialOutput__ = 8;
        
        /// <summary>
        /// SELECT_HOST_*, GET_FIRMWARE, GET_LAST_SWITCH_CAUSE, RESET_TOGGLE and FACTORY_DEFAULT act
        /// on the rising edge only. SET_MANUAL_SWITCH_MODE, ENABLE_EVENT_FB, BUTTON_LOCK and
        /// SET_GPI_MODE act on both edges and send the input's level.
        /// </summary>
        Crestron.Logos.SplusObjects.DigitalInput SELECT_HOST_NONE;
        Crestron.Logos.SplusObjects.DigitalInput SELECT_HOST_PC1;
        Crestron.Logos.SplusObjects.DigitalInput SELECT_HOST_PC2;
        Crestron.Logos.SplusObjects.DigitalInput SET_MANUAL_SWITCH_MODE;
        Crestron.Logos.SplusObjects.DigitalInput ENABLE_EVENT_FB;
        Crestron.Logos.SplusObjects.DigitalInput BUTTON_LOCK;
        Crestron.Logos.SplusObjects.DigitalInput SET_GPI_MODE;
        Crestron.Logos.SplusObjects.DigitalInput GET_FIRMWARE;
        Crestron.Logos.SplusObjects.DigitalInput GET_LAST_SWITCH_CAUSE;
        Crestron.Logos.SplusObjects.DigitalInput RESET_TOGGLE;
        Crestron.Logos.SplusObjects.DigitalInput FACTORY_DEFAULT;
        /// <summary>
        /// Both arrays are indexed 1 to 3. The element that was pushed selects the number sent in
        /// the GDI or GHPW command, and the slot of DEVICE_CURRENT_FB or HUB_POWER_STATUS_FB that
        /// later receives the answer.
        /// </summary>
        InOutArray<Crestron.Logos.SplusObjects.DigitalInput> GET_DEVICE_CURENT;
        InOutArray<Crestron.Logos.SplusObjects.DigitalInput> GET_HUB_POWERSTATUS;
        /// <summary>
        /// Buffered serial input with room for 65534 characters. The RX handler removes whole
        /// frames with Gather, so a partial frame stays in the buffer until its delimiter arrives.
        /// </summary>
        Crestron.Logos.SplusObjects.BufferInput RX__DOLLAR__;
        /// <summary>
        /// Host feedback. Every branch that reports a host sets all three outputs together, so
        /// exactly one of them is high after any host report. All three stay low until the first
        /// report.
        /// </summary>
        Crestron.Logos.SplusObjects.DigitalOutput HOST_NONE_FB;
        Crestron.Logos.SplusObjects.DigitalOutput HOST_PC1_FB;
        Crestron.Logos.SplusObjects.DigitalOutput HOST_PC2_FB;
        Crestron.Logos.SplusObjects.DigitalOutput OVER_CURRENT_FB;
        Crestron.Logos.SplusObjects.DigitalOutput POWER_MODE_5V_FB;
        Crestron.Logos.SplusObjects.DigitalOutput POWER_MODE_12V_FB;
        /// <summary>
        /// Rises on any event frame, "TOGGLE by" notice or ACK-bearing frame. Falls at start-up and
        /// whenever the 3 s reply wait expires.
        /// </summary>
        Crestron.Logos.SplusObjects.DigitalOutput DEVICE_DETECTED_FB;
        Crestron.Logos.SplusObjects.StringOutput GPI_MODE_FB;
        Crestron.Logos.SplusObjects.StringOutput FIRMWARE_FB;
        Crestron.Logos.SplusObjects.StringOutput LAST_SWITCHING_CAUSE_FB;
        Crestron.Logos.SplusObjects.StringOutput EVENTDATA_FB;
        /// <summary>
        /// Command output. Every string written here ends in a carriage return.
        /// </summary>
        Crestron.Logos.SplusObjects.StringOutput TX__DOLLAR__;
        InOutArray<Crestron.Logos.SplusObjects.StringOutput> DEVICE_CURRENT_FB;
        InOutArray<Crestron.Logos.SplusObjects.StringOutput> HUB_POWER_STATUS_FB;
        /// <summary>
        /// STEMP holds the single frame being handled, with its delimiter included. TOGGLE_RESPONSE
        /// collects non-event frames until an ACK frame arrives and is then cleared.
        /// </summary>
        CrestronString STEMP;
        CrestronString TOGGLE_RESPONSE;
        
        /// <summary>
        /// Persistent structure with one member, GPIMODE. GPIMODE is a 10-character string, which
        /// is exactly the length of both "Level_Mode" and "Pulse_Mode".
        /// </summary>
        [SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : SplusStructureBase
        {
        
            [SplusStructAttribute(0, false, true)]
                public CrestronString GPIMODE;
            public SplusNVRAM(SplusObject __caller__ ) : base( __caller__ ) {}
            
        }
        
        /// <summary>
        /// Created in LogosSplusInitialize before GPIMODE is allocated on it, then assigned to
        /// NVRAM.
        /// </summary>
        SplusNVRAM _SplusNVRAM = null;
        
        /// <summary>
        /// Wraps the platform event so its boolean results come back as the integers 1 or 0.
        /// </summary>
        public class __CEvent__ : CEvent
        {
            public __CEvent__() {}
            public void Close() { base.Close(); }
            public int Reset() { return base.Reset() ? 1 : 0; }
            public int Set() { return base.Set() ? 1 : 0; }
            public int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
        }
        /// <summary>
        /// Same wrapping for the platform mutex: WaitForMutex returns 1 on success and 0 otherwise.
        /// </summary>
        public class __CMutex__ : CMutex
        {
            public __CMutex__() {}
            public void Close() { base.Close(); }
            public void ReleaseMutex() { base.ReleaseMutex(); }
            public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
        }
        /// <summary>
        /// Arms the reply watchdog, a named wait of 300 hundredths of a second (3 s) that ends in
        /// WAITTIMEOUT_CallbackFn. Command handlers call this right after writing TX__DOLLAR__. The
        /// RX handler cancels the wait by name as soon as a complete "\n\r" frame is present, so
        /// only 3 s of silence reaches the callback.
        /// </summary>
        private void TIMEOUT (  SplusExecutionContext __context__ )
            { 
            __context__.SourceCodeLine = 95;
            CreateWait ( "WAITTIMEOUT" , 300 , WAITTIMEOUT_Callback ) ; 
            
            }
            
        Wait WAITTIMEOUT_Callback;
        /// <summary>
        /// Runs only when no complete frame arrived within the wait. It lowers DEVICE_DETECTED_FB
        /// and leaves every other output at its last value.
        /// </summary>
        public void WAITTIMEOUT_CallbackFn( object stateInfo )
        
            { 
            
				try
				{
					Wait __LocalWait__ = (Wait)stateInfo;
					SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
					__LocalWait__.RemoveFromList();
					
					__context__.SourceCodeLine = 97;
					if ( Functions.TestForTrue ( ( 0)) ) 
						{ 
						__context__.SourceCodeLine = 97;
						Print ( "No response from device, assume offline") ; 
						}
					
					__context__.SourceCodeLine = 98;
					DEVICE_DETECTED_FB  .Value = (ushort) ( 0 ) ; 
					
				}
				
				catch(Exception e) { ObjectCatchHandler(e); }
				finally { ObjectFinallyHandler( ); }
				
			}
		
	/// <summary>
	/// Maps one event frame to feedback. Each marker is tested on its own, so a frame that carries
	/// several markers applies all of them in the order written. Host markers set all three host
	/// outputs, "_5V" and "PWR_12" switch the power-mode pair, and ":OC" or ":NO_OC" raise or lower
	/// OVER_CURRENT_FB.
	/// </summary>
	private void PARSEEVENT (  SplusExecutionContext __context__, CrestronString EVENTDATA )
    { 
    
    __context__.SourceCodeLine = 104;
    // Drops the first four characters of the frame. For "EVT:HOST_1\n\r" the output is
    // "HOST_1\n\r", starting at position 5. The trailing delimiter is kept.
    EVENTDATA_FB  .UpdateValue ( Functions.Mid ( EVENTDATA , (int)( 5 ) , (int)( Functions.Length( EVENTDATA ) ) )  ) ; 
    __context__.SourceCodeLine = 106;
    // "HOST_1", "HOST_2" and "HOST_OFF" are not substrings of one another, so a frame naming one
    // host fires exactly one host branch.
    if ( Functions.TestForTrue ( Functions.Find( "HOST_1" , EVENTDATA ))  ) 
        { 
        __context__.SourceCodeLine = 108;
        HOST_NONE_FB  .Value = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 109;
        HOST_PC2_FB  .Value = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 110;
        HOST_PC1_FB  .Value = (ushort) ( 1 ) ; 
        }
    
    __context__.SourceCodeLine = 112;
    if ( Functions.TestForTrue ( Functions.Find( "HOST_2" , EVENTDATA ))  ) 
        { 
        __context__.SourceCodeLine = 114;
        HOST_NONE_FB  .Value = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 115;
        HOST_PC1_FB  .Value = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 116;
        HOST_PC2_FB  .Value = (ushort) ( 1 ) ; 
        }
    
    __context__.SourceCodeLine = 118;
    if ( Functions.TestForTrue ( Functions.Find( "HOST_OFF" , EVENTDATA ))  ) 
        { 
        __context__.SourceCodeLine = 120;
        HOST_PC1_FB  .Value = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 121;
        HOST_PC2_FB  .Value = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 122;
        HOST_NONE_FB  .Value = (ushort) ( 1 ) ; 
        }
    
    __context__.SourceCodeLine = 124;
    // A frame with neither "_5V" nor "PWR_12" leaves both power-mode outputs as they were.
    if ( Functions.TestForTrue ( Functions.Find( "_5V" , EVENTDATA ))  ) 
        { 
        __context__.SourceCodeLine = 126;
        POWER_MODE_12V_FB  .Value = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 127;
        POWER_MODE_5V_FB  .Value = (ushort) ( 1 ) ; 
        }
    
    __context__.SourceCodeLine = 129;
    if ( Functions.TestForTrue ( Functions.Find( "PWR_12" , EVENTDATA ))  ) 
        { 
        __context__.SourceCodeLine = 131;
        POWER_MODE_5V_FB  .Value = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 132;
        POWER_MODE_12V_FB  .Value = (ushort) ( 1 ) ; 
        }
    
    
    __context__.SourceCodeLine = 135;
    // In ":NO_OC" the colon is followed by N, so ":OC" does not match it. A no-over-current frame
    // therefore reaches only the next branch and never briefly raises the output.
    if ( Functions.TestForTrue ( Functions.Find( ":OC" , EVENTDATA ))  ) 
        { 
        __context__.SourceCodeLine = 137;
        OVER_CURRENT_FB  .Value = (ushort) ( 1 ) ; 
        }
    
    __context__.SourceCodeLine = 139;
    if ( Functions.TestForTrue ( Functions.Find( ":NO_OC" , EVENTDATA ))  ) 
        { 
        __context__.SourceCodeLine = 141;
        OVER_CURRENT_FB  .Value = (ushort) ( 0 ) ; 
        }
    
    
    }
    
/// <summary>
/// Reads a reply block whose last frame held ACK. Each recognised command text picks one output,
/// and the value is the text between the block's first newline and the next newline after it. For
/// the block "GDI 1\r\n350\n\rACK\n\r", Find puts the first newline at 7, so STARTINDEX is 8. The
/// next newline searched from 9 is at 11, and Mid(8, 11-8) yields "350".
/// </summary>
private void PARSERESPONSE (  SplusExecutionContext __context__, CrestronString TOGGLEDATA )
    { 
    // The two indices are 1-based positions returned by Functions.Find. ITEMP holds a parsed hub
    // power value.
    ushort STARTINDEX = 0;
    ushort LENGTHINDEX = 0;
    
    ushort ITEMP = 0;
    
    
    
    __context__.SourceCodeLine = 152;
    // All branches slice the same span, the first line after the block's first newline, whichever
    // command text matched.
    if ( Functions.TestForTrue ( Functions.Find( "GDI 1" , TOGGLEDATA ))  ) 
        { 
        __context__.SourceCodeLine = 154;
        STARTINDEX = (ushort) ( (Functions.Find( "\n" , TOGGLEDATA ) + 1) ) ; 
        __context__.SourceCodeLine = 155;
        LENGTHINDEX = (ushort) ( Functions.Find( "\n" , TOGGLEDATA , (STARTINDEX + 1) ) ) ; 
        __context__.SourceCodeLine = 156;
        DEVICE_CURRENT_FB [ 1]  .UpdateValue ( Functions.Mid ( TOGGLEDATA , (int)( STARTINDEX ) , (int)( (LENGTHINDEX - STARTINDEX) ) )  ) ; 
        }
    
    __context__.SourceCodeLine = 158;
    if ( Functions.TestForTrue ( Functions.Find( "GDI 2" , TOGGLEDATA ))  ) 
        { 
        __context__.SourceCodeLine = 160;
        STARTINDEX = (ushort) ( (Functions.Find( "\n" , TOGGLEDATA ) + 1) ) ; 
        __context__.SourceCodeLine = 161;
        LENGTHINDEX = (ushort) ( Functions.Find( "\n" , TOGGLEDATA , (STARTINDEX + 1) ) ) ; 
        __context__.SourceCodeLine = 162;
        DEVICE_CURRENT_FB [ 2]  .UpdateValue ( Functions.Mid ( TOGGLEDATA , (int)( STARTINDEX ) , (int)( (LENGTHINDEX - STARTINDEX) ) )  ) ; 
        }
    
    __context__.SourceCodeLine = 164;
    if ( Functions.TestForTrue ( Functions.Find( "GDI 3" , TOGGLEDATA ))  ) 
        { 
        __context__.SourceCodeLine = 166;
        STARTINDEX = (ushort) ( (Functions.Find( "\n" , TOGGLEDATA ) + 1) ) ; 
        __context__.SourceCodeLine = 167;
        LENGTHINDEX = (ushort) ( Functions.Find( "\n" , TOGGLEDATA , (STARTINDEX + 1) ) ) ; 
        __context__.SourceCodeLine = 168;
        DEVICE_CURRENT_FB [ 3]  .UpdateValue ( Functions.Mid ( TOGGLEDATA , (int)( STARTINDEX ) , (int)( (LENGTHINDEX - STARTINDEX) ) )  ) ; 
        }
    
    __context__.SourceCodeLine = 170;
    // GHPW replies are numeric. Atoi of the slice giving 0 shows "Disabled", and 1 shows "Enable".
    // Any other number leaves the earlier text, which starts as "Not Detected" from FunctionMain.
    if ( Functions.TestForTrue ( Functions.Find( "GHPW 1" , TOGGLEDATA ))  ) 
        { 
        __context__.SourceCodeLine = 172;
        STARTINDEX = (ushort) ( (Functions.Find( "\n" , TOGGLEDATA ) + 1) ) ; 
        __context__.SourceCodeLine = 173;
        LENGTHINDEX = (ushort) ( Functions.Find( "\n" , TOGGLEDATA , (STARTINDEX + 1) ) ) ; 
        __context__.SourceCodeLine = 174;
        ITEMP = (ushort) ( Functions.Atoi( Functions.Mid( TOGGLEDATA, (int)( STARTINDEX ), (int)( (LENGTHINDEX - STARTINDEX) ) ) ) ) ; 
        __context__.SourceCodeLine = 175;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( ITEMP == 0 ))  ) ) 
            { 
            __context__.SourceCodeLine = 176;
            HUB_POWER_STATUS_FB [ 1]  .UpdateValue ( "Disabled" ) ; 
            }
        
        __context__.SourceCodeLine = 177;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( ITEMP == 1 ))  ) ) 
            { 
            __context__.SourceCodeLine = 178;
            HUB_POWER_STATUS_FB [ 1]  .UpdateValue ( "Enable" ) ; 
            }
        
        }
    
    __context__.SourceCodeLine = 180;
    if ( Functions.TestForTrue ( Functions.Find( "GHPW 2" , TOGGLEDATA ))  ) 
        { 
        __context__.SourceCodeLine = 182;
        STARTINDEX = (ushort) ( (Functions.Find( "\n" , TOGGLEDATA ) + 1) ) ; 
        __context__.SourceCodeLine = 183;
        LENGTHINDEX = (ushort) ( Functions.Find( "\n" , TOGGLEDATA , (STARTINDEX + 1) ) ) ; 
        __context__.SourceCodeLine = 184;
        ITEMP = (ushort) ( Functions.Atoi( Functions.Mid( TOGGLEDATA, (int)( STARTINDEX ), (int)( (LENGTHINDEX - STARTINDEX) ) ) ) ) ; 
        __context__.SourceCodeLine = 185;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( ITEMP == 0 ))  ) ) 
            { 
            __context__.SourceCodeLine = 186;
            HUB_POWER_STATUS_FB [ 2]  .UpdateValue ( "Disabled" ) ; 
            }
        
        __context__.SourceCodeLine = 187;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( ITEMP == 1 ))  ) ) 
            { 
            __context__.SourceCodeLine = 188;
            HUB_POWER_STATUS_FB [ 2]  .UpdateValue ( "Enable" ) ; 
            }
        
        }
    
    __context__.SourceCodeLine = 190;
    if ( Functions.TestForTrue ( Functions.Find( "GHPW 3" , TOGGLEDATA ))  ) 
        { 
        __context__.SourceCodeLine = 192;
        STARTINDEX = (ushort) ( (Functions.Find( "\n" , TOGGLEDATA ) + 1) ) ; 
        __context__.SourceCodeLine = 193;
        LENGTHINDEX = (ushort) ( Functions.Find( "\n" , TOGGLEDATA , (STARTINDEX + 1) ) ) ; 
        __context__.SourceCodeLine = 194;
        ITEMP = (ushort) ( Functions.Atoi( Functions.Mid( TOGGLEDATA, (int)( STARTINDEX ), (int)( (LENGTHINDEX - STARTINDEX) ) ) ) ) ; 
        __context__.SourceCodeLine = 195;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( ITEMP == 0 ))  ) ) 
            { 
            __context__.SourceCodeLine = 196;
            HUB_POWER_STATUS_FB [ 3]  .UpdateValue ( "Disabled" ) ; 
            }
        
        __context__.SourceCodeLine = 197;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( ITEMP == 1 ))  ) ) 
            { 
            __context__.SourceCodeLine = 198;
            HUB_POWER_STATUS_FB [ 3]  .UpdateValue ( "Enable" ) ; 
            }
        
        }
    
    __context__.SourceCodeLine = 200;
    // The match includes the carriage return, as in the "FW\r" command written by GET_FIRMWARE and
    // FunctionMain.
    if ( Functions.TestForTrue ( Functions.Find( "FW\r" , TOGGLEDATA ))  ) 
        { 
        __context__.SourceCodeLine = 202;
        STARTINDEX = (ushort) ( (Functions.Find( "\n" , TOGGLEDATA ) + 1) ) ; 
        __context__.SourceCodeLine = 203;
        LENGTHINDEX = (ushort) ( Functions.Find( "\n" , TOGGLEDATA , (STARTINDEX + 1) ) ) ; 
        __context__.SourceCodeLine = 204;
        FIRMWARE_FB  .UpdateValue ( Functions.Mid ( TOGGLEDATA , (int)( STARTINDEX ) , (int)( (LENGTHINDEX - STARTINDEX) ) )  ) ; 
        }
    
    
    __context__.SourceCodeLine = 206;
    // The switching cause is passed on as raw text, without conversion.
    if ( Functions.TestForTrue ( Functions.Find( "GCAUSE" , TOGGLEDATA ))  ) 
        { 
        __context__.SourceCodeLine = 208;
        STARTINDEX = (ushort) ( (Functions.Find( "\n" , TOGGLEDATA ) + 1) ) ; 
        __context__.SourceCodeLine = 209;
        LENGTHINDEX = (ushort) ( Functions.Find( "\n" , TOGGLEDATA , (STARTINDEX + 1) ) ) ; 
        __context__.SourceCodeLine = 210;
        LAST_SWITCHING_CAUSE_FB  .UpdateValue ( Functions.Mid ( TOGGLEDATA , (int)( STARTINDEX ) , (int)( (LENGTHINDEX - STARTINDEX) ) )  ) ; 
        }
    
    
    __context__.SourceCodeLine = 212;
    // Host state comes either from a set command's text, such as "SH 1", or from "GH\r" followed
    // by a newline and the host digit. Both forms update the three host outputs the same way
    // PARSEEVENT does.
    if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue( Functions.Find( "SH 1" , TOGGLEDATA ) ) || Functions.TestForTrue( Functions.Find( "GH\r\n1" , TOGGLEDATA ) ) ))  ) ) 
        { 
        __context__.SourceCodeLine = 214;
        HOST_NONE_FB  .Value = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 215;
        HOST_PC2_FB  .Value = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 216;
        HOST_PC1_FB  .Value = (ushort) ( 1 ) ; 
        }
    
    __context__.SourceCodeLine = 218;
    if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue( Functions.Find( "SH 2" , TOGGLEDATA ) ) || Functions.TestForTrue( Functions.Find( "GH\r\n2" , TOGGLEDATA ) ) ))  ) ) 
        { 
        __context__.SourceCodeLine = 220;
        HOST_NONE_FB  .Value = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 221;
        HOST_PC1_FB  .Value = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 222;
        HOST_PC2_FB  .Value = (ushort) ( 1 ) ; 
        }
    
    __context__.SourceCodeLine = 224;
    // Digit 0 selects the none output, matching "SH 0" as sent by SELECT_HOST_NONE.
    if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue( Functions.Find( "SH 0" , TOGGLEDATA ) ) || Functions.TestForTrue( Functions.Find( "GH\r\n0" , TOGGLEDATA ) ) ))  ) ) 
        { 
        __context__.SourceCodeLine = 226;
        HOST_PC2_FB  .Value = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 227;
        HOST_PC1_FB  .Value = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 228;
        HOST_NONE_FB  .Value = (ushort) ( 1 ) ; 
        }
    
    
    }
    
/// <summary>
/// Each push handler sends one fixed command and arms the reply watchdog. It reads no other input
/// state, so every push resends the command.
/// </summary>
object SELECT_HOST_NONE_OnPush_0 ( Object __EventInfo__ )
    
    { 
    SignalEventArgs __SPEventInfo__ = (SignalEventArgs)__EventInfo__;
    try
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SPEventInfo__);
        
        
        __context__.SourceCodeLine = 235;
        TX__DOLLAR__  .UpdateValue ( "SH 0\r"  ) ; 
        __context__.SourceCodeLine = 236;
        TIMEOUT (  __context__  ) ; 
        
        
        }
        
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SPEventInfo__ ); }
    return this;
    
}

/// <summary>
/// Sends "SH 1". The host outputs change only when a reply or event reports the new host, not here.
/// </summary>
object SELECT_HOST_PC1_OnPush_1 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SPEventInfo__ = (SignalEventArgs)__EventInfo__;
    try
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SPEventInfo__);
        
        
        __context__.SourceCodeLine = 240;
        TX__DOLLAR__  .UpdateValue ( "SH 1\r"  ) ; 
        __context__.SourceCodeLine = 241;
        TIMEOUT (  __context__  ) ; 
        
        
        }
        
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SPEventInfo__ ); }
    return this;
    
}

/// <summary>
/// Sends "SH 2". As with PC1, feedback waits for the device's reply.
/// </summary>
object SELECT_HOST_PC2_OnPush_2 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SPEventInfo__ = (SignalEventArgs)__EventInfo__;
    try
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SPEventInfo__);
        
        
        __context__.SourceCodeLine = 245;
        TX__DOLLAR__  .UpdateValue ( "SH 2\r"  ) ; 
        __context__.SourceCodeLine = 246;
        TIMEOUT (  __context__  ) ; 
        
        
        }
        
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SPEventInfo__ ); }
    return this;
    
}

/// <summary>
/// The answer is matched in PARSERESPONSE by its "FW\r" text and lands in FIRMWARE_FB.
/// </summary>
object GET_FIRMWARE_OnPush_3 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SPEventInfo__ = (SignalEventArgs)__EventInfo__;
    try
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SPEventInfo__);
        
        
        __context__.SourceCodeLine = 250;
        TX__DOLLAR__  .UpdateValue ( "FW\r"  ) ; 
        __context__.SourceCodeLine = 251;
        TIMEOUT (  __context__  ) ; 
        
        
        }
        
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SPEventInfo__ ); }
    return this;
    
}

/// <summary>
/// The answer is matched by "GCAUSE" and lands in LAST_SWITCHING_CAUSE_FB.
/// </summary>
object GET_LAST_SWITCH_CAUSE_OnPush_4 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SPEventInfo__ = (SignalEventArgs)__EventInfo__;
    try
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SPEventInfo__);
        
        
        __context__.SourceCodeLine = 255;
        TX__DOLLAR__  .UpdateValue ( "GCAUSE\r"  ) ; 
        __context__.SourceCodeLine = 256;
        TIMEOUT (  __context__  ) ; 
        
        
        }
        
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SPEventInfo__ ); }
    return this;
    
}

/// <summary>
/// RST changes no feedback here. Later state comes only from replies or events.
/// </summary>
object RESET_TOGGLE_OnPush_5 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SPEventInfo__ = (SignalEventArgs)__EventInfo__;
    try
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SPEventInfo__);
        
        
        __context__.SourceCodeLine = 260;
        TX__DOLLAR__  .UpdateValue ( "RST\r"  ) ; 
        __context__.SourceCodeLine = 261;
        TIMEOUT (  __context__  ) ; 
        
        
        }
        
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SPEventInfo__ ); }
    return this;
    
}

/// <summary>
/// DEF likewise changes no feedback locally. The stored GPI mode is not reset by this handler.
/// </summary>
object FACTORY_DEFAULT_OnPush_6 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SPEventInfo__ = (SignalEventArgs)__EventInfo__;
    try
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SPEventInfo__);
        
        
        __context__.SourceCodeLine = 265;
        TX__DOLLAR__  .UpdateValue ( "DEF\r"  ) ; 
        __context__.SourceCodeLine = 266;
        TIMEOUT (  __context__  ) ; 
        
        
        }
        
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SPEventInfo__ ); }
    return this;
    
}

/// <summary>
/// GetLastModifiedArrayIndex returns the 1-based element that was pushed. Pushing the second input
/// sends "GDI 2\r", and its answer is written to DEVICE_CURRENT_FB[2].
/// </summary>
object GET_DEVICE_CURENT_OnPush_7 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SPEventInfo__ = (SignalEventArgs)__EventInfo__;
    try
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SPEventInfo__);
        
        ushort I = 0;
        
        
        __context__.SourceCodeLine = 271;
        I = (ushort) ( Functions.GetLastModifiedArrayIndex( __SPEventInfo__ ) ) ; 
        __context__.SourceCodeLine = 273;
        TX__DOLLAR__  .UpdateValue ( "GDI " + Functions.ItoA( (int)( I ) ) + "\r"  ) ; 
        __context__.SourceCodeLine = 274;
        TIMEOUT (  __context__  ) ; 
        
        
        }
        
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SPEventInfo__ ); }
    return this;
    
}

/// <summary>
/// Same scheme as GET_DEVICE_CURENT. Pushing the third input sends "GHPW 3\r", and its reply sets
/// HUB_POWER_STATUS_FB[3].
/// </summary>
object GET_HUB_POWERSTATUS_OnPush_8 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SPEventInfo__ = (SignalEventArgs)__EventInfo__;
    try
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SPEventInfo__);
        
        ushort I = 0;
        
        
        __context__.SourceCodeLine = 279;
        I = (ushort) ( Functions.GetLastModifiedArrayIndex( __SPEventInfo__ ) ) ; 
        __context__.SourceCodeLine = 281;
        TX__DOLLAR__  .UpdateValue ( "GHPW " + Functions.ItoA( (int)( I ) ) + "\r"  ) ; 
        __context__.SourceCodeLine = 282;
        TIMEOUT (  __context__  ) ; 
        
        
        }
        
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SPEventInfo__ ); }
    return this;
    
}

/// <summary>
/// Change handlers fire on both edges and send the input's level as 1 or 0, so the setting follows
/// the input in both directions. Each send arms the watchdog.
/// </summary>
object SET_MANUAL_SWITCH_MODE_OnChange_9 ( Object __EventInfo__ )
    
    { 
    SignalEventArgs __SPEventInfo__ = (SignalEventArgs)__EventInfo__;
    try
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SPEventInfo__);
        
        
        __context__.SourceCodeLine = 286;
        if ( Functions.TestForTrue ( SET_MANUAL_SWITCH_MODE  .Value)  ) 
            { 
            __context__.SourceCodeLine = 286;
            TX__DOLLAR__  .UpdateValue ( "SM 1\r"  ) ; 
            }
        
        else 
            {
            __context__.SourceCodeLine = 288;
            TX__DOLLAR__  .UpdateValue ( "SM 0\r"  ) ; 
            }
        
        __context__.SourceCodeLine = 289;
        TIMEOUT (  __context__  ) ; 
        
        
        }
        
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SPEventInfo__ ); }
    return this;
    
}

/// <summary>
/// Sends SEV 1 or SEV 0. The RX handler also reads ENABLE_EVENT_FB: while it is low, a "TOGGLE by"
/// frame schedules a host query.
/// </summary>
object ENABLE_EVENT_FB_OnChange_10 ( Object __EventInfo__ )
    
    { 
    SignalEventArgs __SPEventInfo__ = (SignalEventArgs)__EventInfo__;
    try
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SPEventInfo__);
        
        
        __context__.SourceCodeLine = 293;
        if ( Functions.TestForTrue ( ENABLE_EVENT_FB  .Value)  ) 
            { 
            __context__.SourceCodeLine = 293;
            TX__DOLLAR__  .UpdateValue ( "SEV 1\r"  ) ; 
            }
        
        else 
            {
            __context__.SourceCodeLine = 295;
            TX__DOLLAR__  .UpdateValue ( "SEV 0\r"  ) ; 
            }
        
        __context__.SourceCodeLine = 296;
        TIMEOUT (  __context__  ) ; 
        
        
        }
        
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SPEventInfo__ ); }
    return this;
    
}

/// <summary>
/// SLCK follows the input level.
/// </summary>
object BUTTON_LOCK_OnChange_11 ( Object __EventInfo__ )
    
    { 
    SignalEventArgs __SPEventInfo__ = (SignalEventArgs)__EventInfo__;
    try
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SPEventInfo__);
        
        
        __context__.SourceCodeLine = 300;
        if ( Functions.TestForTrue ( BUTTON_LOCK  .Value)  ) 
            { 
            __context__.SourceCodeLine = 300;
            TX__DOLLAR__  .UpdateValue ( "SLCK 1\r"  ) ; 
            }
        
        else 
            {
            __context__.SourceCodeLine = 302;
            TX__DOLLAR__  .UpdateValue ( "SLCK 0\r"  ) ; 
            }
        
        __context__.SourceCodeLine = 303;
        TIMEOUT (  __context__  ) ; 
        
        
        }
        
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SPEventInfo__ ); }
    return this;
    
}

/// <summary>
/// GPI mode feedback comes from the value stored here, not from a device reply, so GPI_MODE_FB
/// shows the requested mode even without an answer. High stores "Level_Mode" and low stores
/// "Pulse_Mode", both exactly filling GPIMODE's 10 characters.
/// </summary>
object SET_GPI_MODE_OnChange_12 ( Object __EventInfo__ )
    
    { 
    SignalEventArgs __SPEventInfo__ = (SignalEventArgs)__EventInfo__;
    try
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SPEventInfo__);
        
        
        __context__.SourceCodeLine = 307;
        if ( Functions.TestForTrue ( SET_GPI_MODE  .Value)  ) 
            { 
            __context__.SourceCodeLine = 307;
            TX__DOLLAR__  .UpdateValue ( "SGMOD 1\r"  ) ; 
            __context__.SourceCodeLine = 307;
            _SplusNVRAM.GPIMODE  .UpdateValue ( "Level_Mode"  ) ; 
            }
        
        else 
            {
            __context__.SourceCodeLine = 309;
            TX__DOLLAR__  .UpdateValue ( "SGMOD 0\r"  ) ; 
            __context__.SourceCodeLine = 309;
            _SplusNVRAM.GPIMODE  .UpdateValue ( "Pulse_Mode"  ) ; 
            }
        
        __context__.SourceCodeLine = 310;
        GPI_MODE_FB  .UpdateValue ( _SplusNVRAM.GPIMODE  ) ; 
        __context__.SourceCodeLine = 311;
        TIMEOUT (  __context__  ) ; 
        
        
        }
        
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SPEventInfo__ ); }
    return this;
    
}

/// <summary>
/// Handles every complete frame in the buffer on each call. Gather removes a frame and its
/// delimiter, so each pass advances. The loop stops when no "\n\r" remains, leaving any partial
/// frame for the next serial change.
/// </summary>
object RX__DOLLAR___OnChange_13 ( Object __EventInfo__ )
    
    { 
    SignalEventArgs __SPEventInfo__ = (SignalEventArgs)__EventInfo__;
    try
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SPEventInfo__);
        
        
        __context__.SourceCodeLine = 316;
        while ( Functions.TestForTrue ( Functions.Find( "\n\r" , RX__DOLLAR__ ))) 
            { 
            __context__.SourceCodeLine = 318;
            // Any complete frame counts as a reply and stops the 3 s watchdog, including an
            // unsolicited event.
            CancelWait ( "WAITTIMEOUT" ) ; 
            __context__.SourceCodeLine = 319;
            STEMP  .UpdateValue ( Functions.Gather ( "\n\r" , RX__DOLLAR__ )  ) ; 
            __context__.SourceCodeLine = 321;
            if ( Functions.TestForTrue ( ( 0))  ) 
                {
                __context__.SourceCodeLine = 322;
                Print ( "sTemp={0}" , STEMP ) ; 
                }
            
            __context__.SourceCodeLine = 324;
            // Event frames are handled alone and never added to TOGGLE_RESPONSE, so an event
            // arriving between frames of a reply does not break up that reply.
            if ( Functions.TestForTrue  ( ( Functions.Find( "EVT" , STEMP ))  ) ) 
                { 
                __context__.SourceCodeLine = 326;
                DEVICE_DETECTED_FB  .Value = (ushort) ( 1 ) ; 
                __context__.SourceCodeLine = 327;
                PARSEEVENT (  __context__ , STEMP) ; 
                }
            
            else 
                {
                __context__.SourceCodeLine = 329;
                // A "TOGGLE by" frame marks the device present. With ENABLE_EVENT_FB low, the
                // module asks for the host itself: after a 400-hundredths (4 s) wait it sends
                // "GH\r".
                if ( Functions.TestForTrue  ( ( Functions.Find( "TOGGLE by" , STEMP ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 332;
                    DEVICE_DETECTED_FB  .Value = (ushort) ( 1 ) ; 
                    __context__.SourceCodeLine = 334;
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt( ENABLE_EVENT_FB  .Value == 0 ))  ) ) 
                        {
                        __context__.SourceCodeLine = 336;
                        CreateWait ( "__SPLS_TMPVAR__WAITLABEL_0__" , 400 , __SPLS_TMPVAR__WAITLABEL_0___Callback ) ; 
                        }
                    
                    }
                
                else 
                    { 
                    __context__.SourceCodeLine = 344;
                    // Other frames accumulate until one contains ACK. The block is then parsed as
                    // a whole, so PARSERESPONSE sees the command text and the value line together.
                    // Frames before the ACK do not raise DEVICE_DETECTED_FB by themselves.
                    TOGGLE_RESPONSE  .UpdateValue ( TOGGLE_RESPONSE + STEMP  ) ; 
                    __context__.SourceCodeLine = 345;
                    if ( Functions.TestForTrue  ( ( Functions.Find( "ACK" , STEMP ))  ) ) 
                        { 
                        __context__.SourceCodeLine = 347;
                        DEVICE_DETECTED_FB  .Value = (ushort) ( 1 ) ; 
                        __context__.SourceCodeLine = 348;
                        PARSERESPONSE (  __context__ , TOGGLE_RESPONSE) ; 
                        __context__.SourceCodeLine = 349;
                        // Clearing after the parse keeps the next reply from matching the previous
                        // command's text.
                        TOGGLE_RESPONSE  .UpdateValue ( ""  ) ; 
                        }
                    
                    }
                
                }
            
            
            __context__.SourceCodeLine = 316;
            }
        
        
        }
        
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SPEventInfo__ ); }
    return this;
    
}

Wait __SPLS_TMPVAR__WAITLABEL_0___Callback;
/// <summary>
/// Sends the host query scheduled by the "TOGGLE by" branch. No watchdog is armed for it, and its
/// answer is read by the "GH\r\n" branches of PARSERESPONSE.
/// </summary>
public void __SPLS_TMPVAR__WAITLABEL_0___CallbackFn( object stateInfo )
{

    
    try
    {
        Wait __LocalWait__ = (Wait)stateInfo;
        SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
        __LocalWait__.RemoveFromList();
        
        __context__.SourceCodeLine = 338;
        TX__DOLLAR__  .UpdateValue ( "GH\r"  ) ; 
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( ); }
    
    
}

/// <summary>
/// Start-up sequence that runs once initialization completes. It defaults and publishes the GPI
/// mode and marks the three hub outputs "Not Detected". It marks the device as not detected,
/// queries firmware at once, and queries the host 200 hundredths (2 s) later. Neither query arms
/// the watchdog, so DEVICE_DETECTED_FB stays 0 until the first reply frame raises it.
/// </summary>
public override object FunctionMain (  object __obj__ ) 
    {
    try
    {
    SplusExecutionContext __context__ = SplusFunctionMainStartCode();
    
    
    __context__.SourceCodeLine = 358;
    WaitForInitializationComplete ( ) ; 
    __context__.SourceCodeLine = 360;
    // An empty stored mode gets the pulse default, so GPI_MODE_FB is never published blank.
    if ( Functions.TestForTrue  ( ( Functions.BoolToInt( _SplusNVRAM.GPIMODE == "" ))  ) ) 
        {
        __context__.SourceCodeLine = 361;
        _SplusNVRAM.GPIMODE  .UpdateValue ( "Pulse_Mode"  ) ; 
        }
    
    __context__.SourceCodeLine = 363;
    GPI_MODE_FB  .UpdateValue ( _SplusNVRAM.GPIMODE  ) ; 
    __context__.SourceCodeLine = 364;
    // Hub outputs hold this text until a GHPW reply of 0 or 1 replaces it.
    HUB_POWER_STATUS_FB [ 1]  .UpdateValue ( "Not Detected"  ) ; 
    __context__.SourceCodeLine = 365;
    HUB_POWER_STATUS_FB [ 2]  .UpdateValue ( "Not Detected"  ) ; 
    __context__.SourceCodeLine = 366;
    HUB_POWER_STATUS_FB [ 3]  .UpdateValue ( "Not Detected"  ) ; 
    __context__.SourceCodeLine = 367;
    DEVICE_DETECTED_FB  .Value = (ushort) ( 0 ) ; 
    __context__.SourceCodeLine = 369;
    TX__DOLLAR__  .UpdateValue ( "FW\r"  ) ; 
    __context__.SourceCodeLine = 370;
    CreateWait ( "__SPLS_TMPVAR__WAITLABEL_1__" , 200 , __SPLS_TMPVAR__WAITLABEL_1___Callback ) ; 
    
    
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( ); }
    return __obj__;
    }
    
Wait __SPLS_TMPVAR__WAITLABEL_1___Callback;
/// <summary>
/// Sends the delayed start-up host query. Its reply sets the host outputs through PARSERESPONSE
/// once an ACK frame closes the block.
/// </summary>
public void __SPLS_TMPVAR__WAITLABEL_1___CallbackFn( object stateInfo )
{

    
    try
    {
        Wait __LocalWait__ = (Wait)stateInfo;
        SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
        __LocalWait__.RemoveFromList();
        
        __context__.SourceCodeLine = 372;
        TX__DOLLAR__  .UpdateValue ( "GH\r"  ) ; 
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( ); }
    
    
}

/// <summary>
/// Builds every signal object, registers each under its index, and then binds the handlers. The
/// NVRAM structure must exist before GPIMODE is allocated on it. Array elements are stored from
/// index 1, matching the 1-based indices that GetLastModifiedArrayIndex returns to the array
/// handlers.
/// </summary>
public override void LogosSplusInitialize()
{
    SocketInfo __socketinfo__ = new SocketInfo( 1, this );
    InitialParametersClass.ResolveHostName = __socketinfo__.ResolveHostName;
    _SplusNVRAM = new SplusNVRAM( this );
    
    // Working strings of 500 ASCII characters each. GPIMODE gets 10, the exact length of both mode
    // names.
    STEMP  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 500, this );
    TOGGLE_RESPONSE  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 500, this );
    _SplusNVRAM.GPIMODE  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 10, this );
    SELECT_HOST_NONE = new Crestron.Logos.SplusObjects.DigitalInput( SELECT_HOST_NONE__DigitalInput__, this );
    m_DigitalInputList.Add( SELECT_HOST_NONE__DigitalInput__, SELECT_HOST_NONE );
    
    SELECT_HOST_PC1 = new Crestron.Logos.SplusObjects.DigitalInput( SELECT_HOST_PC1__DigitalInput__, this );
    m_DigitalInputList.Add( SELECT_HOST_PC1__DigitalInput__, SELECT_HOST_PC1 );
    
    SELECT_HOST_PC2 = new Crestron.Logos.SplusObjects.DigitalInput( SELECT_HOST_PC2__DigitalInput__, this );
    m_DigitalInputList.Add( SELECT_HOST_PC2__DigitalInput__, SELECT_HOST_PC2 );
    
    SET_MANUAL_SWITCH_MODE = new Crestron.Logos.SplusObjects.DigitalInput( SET_MANUAL_SWITCH_MODE__DigitalInput__, this );
    m_DigitalInputList.Add( SET_MANUAL_SWITCH_MODE__DigitalInput__, SET_MANUAL_SWITCH_MODE );
    
    ENABLE_EVENT_FB = new Crestron.Logos.SplusObjects.DigitalInput( ENABLE_EVENT_FB__DigitalInput__, this );
    m_DigitalInputList.Add( ENABLE_EVENT_FB__DigitalInput__, ENABLE_EVENT_FB );
    
    BUTTON_LOCK = new Crestron.Logos.SplusObjects.DigitalInput( BUTTON_LOCK__DigitalInput__, this );
    m_DigitalInputList.Add( BUTTON_LOCK__DigitalInput__, BUTTON_LOCK );
    
    SET_GPI_MODE = new Crestron.Logos.SplusObjects.DigitalInput( SET_GPI_MODE__DigitalInput__, this );
    m_DigitalInputList.Add( SET_GPI_MODE__DigitalInput__, SET_GPI_MODE );
    
    GET_FIRMWARE = new Crestron.Logos.SplusObjects.DigitalInput( GET_FIRMWARE__DigitalInput__, this );
    m_DigitalInputList.Add( GET_FIRMWARE__DigitalInput__, GET_FIRMWARE );
    
    GET_LAST_SWITCH_CAUSE = new Crestron.Logos.SplusObjects.DigitalInput( GET_LAST_SWITCH_CAUSE__DigitalInput__, this );
    m_DigitalInputList.Add( GET_LAST_SWITCH_CAUSE__DigitalInput__, GET_LAST_SWITCH_CAUSE );
    
    RESET_TOGGLE = new Crestron.Logos.SplusObjects.DigitalInput( RESET_TOGGLE__DigitalInput__, this );
    m_DigitalInputList.Add( RESET_TOGGLE__DigitalInput__, RESET_TOGGLE );
    
    FACTORY_DEFAULT = new Crestron.Logos.SplusObjects.DigitalInput( FACTORY_DEFAULT__DigitalInput__, this );
    m_DigitalInputList.Add( FACTORY_DEFAULT__DigitalInput__, FACTORY_DEFAULT );
    
    // Element i+1 gets signal index 11+i, giving inputs 11, 12 and 13. The second constructor
    // argument passes the array's base index.
    GET_DEVICE_CURENT = new InOutArray<DigitalInput>( 3, this );
    for( uint i = 0; i < 3; i++ )
    {
        GET_DEVICE_CURENT[i+1] = new DigitalInput( GET_DEVICE_CURENT__DigitalInput__ +
            i, GET_DEVICE_CURENT__DigitalInput__, this );
        m_DigitalInputList.Add( GET_DEVICE_CURENT__DigitalInput__ + i, GET_DEVICE_CURENT[i+1] );
    }
    
    // Element i+1 gets index 14+i, giving inputs 14, 15 and 16.
    GET_HUB_POWERSTATUS = new InOutArray<DigitalInput>( 3, this );
    for( uint i = 0; i < 3; i++ )
    {
        GET_HUB_POWERSTATUS[i+1] = new DigitalInput( GET_HUB_POWERSTATUS__DigitalInput__ +
            i, GET_HUB_POWERSTATUS__DigitalInput__, this );
        m_DigitalInputList.Add( GET_HUB_POWERSTATUS__DigitalInput__ + i, GET_HUB_POWERSTATUS[i+1] );
    }
    
    HOST_NONE_FB = new Crestron.Logos.SplusObjects.DigitalOutput( HOST_NONE_FB__DigitalOutput__, this );
    m_DigitalOutputList.Add( HOST_NONE_FB__DigitalOutput__, HOST_NONE_FB );
    
    HOST_PC1_FB = new Crestron.Logos.SplusObjects.DigitalOutput( HOST_PC1_FB__DigitalOutput__, this );
    m_DigitalOutputList.Add( HOST_PC1_FB__DigitalOutput__, HOST_PC1_FB );
    
    HOST_PC2_FB = new Crestron.Logos.SplusObjects.DigitalOutput( HOST_PC2_FB__DigitalOutput__, this );
    m_DigitalOutputList.Add( HOST_PC2_FB__DigitalOutput__, HOST_PC2_FB );
    
    OVER_CURRENT_FB = new Crestron.Logos.SplusObjects.DigitalOutput( OVER_CURRENT_FB__DigitalOutput__, this );
    m_DigitalOutputList.Add( OVER_CURRENT_FB__DigitalOutput__, OVER_CURRENT_FB );
    
    POWER_MODE_5V_FB = new Crestron.Logos.SplusObjects.DigitalOutput( POWER_MODE_5V_FB__DigitalOutput__, this );
    m_DigitalOutputList.Add( POWER_MODE_5V_FB__DigitalOutput__, POWER_MODE_5V_FB );
    
    POWER_MODE_12V_FB = new Crestron.Logos.SplusObjects.DigitalOutput( POWER_MODE_12V_FB__DigitalOutput__, this );
    m_DigitalOutputList.Add( POWER_MODE_12V_FB__DigitalOutput__, POWER_MODE_12V_FB );
    
    DEVICE_DETECTED_FB = new Crestron.Logos.SplusObjects.DigitalOutput( DEVICE_DETECTED_FB__DigitalOutput__, this );
    m_DigitalOutputList.Add( DEVICE_DETECTED_FB__DigitalOutput__, DEVICE_DETECTED_FB );
    
    GPI_MODE_FB = new Crestron.Logos.SplusObjects.StringOutput( GPI_MODE_FB__AnalogSerialOutput__, this );
    m_StringOutputList.Add( GPI_MODE_FB__AnalogSerialOutput__, GPI_MODE_FB );
    
    FIRMWARE_FB = new Crestron.Logos.SplusObjects.StringOutput( FIRMWARE_FB__AnalogSerialOutput__, this );
    m_StringOutputList.Add( FIRMWARE_FB__AnalogSerialOutput__, FIRMWARE_FB );
    
    LAST_SWITCHING_CAUSE_FB = new Crestron.Logos.SplusObjects.StringOutput( LAST_SWITCHING_CAUSE_FB__AnalogSerialOutput__, this );
    m_StringOutputList.Add( LAST_SWITCHING_CAUSE_FB__AnalogSerialOutput__, LAST_SWITCHING_CAUSE_FB );
    
    EVENTDATA_FB = new Crestron.Logos.SplusObjects.StringOutput( EVENTDATA_FB__AnalogSerialOutput__, this );
    m_StringOutputList.Add( EVENTDATA_FB__AnalogSerialOutput__, EVENTDATA_FB );
    
    TX__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( TX__DOLLAR____AnalogSerialOutput__, this );
    m_StringOutputList.Add( TX__DOLLAR____AnalogSerialOutput__, TX__DOLLAR__ );
    
    // String outputs 5, 6 and 7 for the three current readings.
    DEVICE_CURRENT_FB = new InOutArray<StringOutput>( 3, this );
    for( uint i = 0; i < 3; i++ )
    {
        DEVICE_CURRENT_FB[i+1] = new StringOutput( DEVICE_CURRENT_FB__AnalogSerialOutput__ +
            i, this );
        m_StringOutputList.Add( DEVICE_CURRENT_FB__AnalogSerialOutput__ + i, DEVICE_CURRENT_FB[i+1] );
    }
    
    // String outputs 8, 9 and 10 for the three hub power texts.
    HUB_POWER_STATUS_FB = new InOutArray<StringOutput>( 3, this );
    for( uint i = 0; i < 3; i++ )
    {
        HUB_POWER_STATUS_FB[i+1] = new StringOutput( HUB_POWER_STATUS_FB__AnalogSerialOutput__ +
            i, this );
        m_StringOutputList.Add( HUB_POWER_STATUS_FB__AnalogSerialOutput__ + i, HUB_POWER_STATUS_FB[i+1] );
    }
    
    RX__DOLLAR__ = new Crestron.Logos.SplusObjects.BufferInput( RX__DOLLAR____AnalogSerialInput__, 65534, this );
    m_StringInputList.Add( RX__DOLLAR____AnalogSerialInput__, RX__DOLLAR__ );
    
    
    // The wait delegates are created before any handler is bound, because the handlers pass them
    // to CreateWait.
    WAITTIMEOUT_Callback = new WaitFunction( WAITTIMEOUT_CallbackFn );
    __SPLS_TMPVAR__WAITLABEL_0___Callback = new WaitFunction( __SPLS_TMPVAR__WAITLABEL_0___CallbackFn );
    __SPLS_TMPVAR__WAITLABEL_1___Callback = new WaitFunction( __SPLS_TMPVAR__WAITLABEL_1___CallbackFn );
    
    // Push bindings fire on the rising edge. All three elements of each array share one handler,
    // which tells them apart by array index.
    SELECT_HOST_NONE.OnDigitalPush.Add( new InputChangeHandlerWrapper( SELECT_HOST_NONE_OnPush_0, false ) );
    SELECT_HOST_PC1.OnDigitalPush.Add( new InputChangeHandlerWrapper( SELECT_HOST_PC1_OnPush_1, false ) );
    SELECT_HOST_PC2.OnDigitalPush.Add( new InputChangeHandlerWrapper( SELECT_HOST_PC2_OnPush_2, false ) );
    GET_FIRMWARE.OnDigitalPush.Add( new InputChangeHandlerWrapper( GET_FIRMWARE_OnPush_3, false ) );
    GET_LAST_SWITCH_CAUSE.OnDigitalPush.Add( new InputChangeHandlerWrapper( GET_LAST_SWITCH_CAUSE_OnPush_4, false ) );
    RESET_TOGGLE.OnDigitalPush.Add( new InputChangeHandlerWrapper( RESET_TOGGLE_OnPush_5, false ) );
    FACTORY_DEFAULT.OnDigitalPush.Add( new InputChangeHandlerWrapper( FACTORY_DEFAULT_OnPush_6, false ) );
    for( uint i = 0; i < 3; i++ )
        GET_DEVICE_CURENT[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( GET_DEVICE_CURENT_OnPush_7, false ) );
        
    for( uint i = 0; i < 3; i++ )
        GET_HUB_POWERSTATUS[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( GET_HUB_POWERSTATUS_OnPush_8, false ) );
        
    // Change bindings fire on both edges, so each of these four handlers sends a 1 or a 0.
    SET_MANUAL_SWITCH_MODE.OnDigitalChange.Add( new InputChangeHandlerWrapper( SET_MANUAL_SWITCH_MODE_OnChange_9, false ) );
    ENABLE_EVENT_FB.OnDigitalChange.Add( new InputChangeHandlerWrapper( ENABLE_EVENT_FB_OnChange_10, false ) );
    BUTTON_LOCK.OnDigitalChange.Add( new InputChangeHandlerWrapper( BUTTON_LOCK_OnChange_11, false ) );
    SET_GPI_MODE.OnDigitalChange.Add( new InputChangeHandlerWrapper( SET_GPI_MODE_OnChange_12, false ) );
    // Every serial change on RX__DOLLAR__ drives frame splitting and all parsing.
    RX__DOLLAR__.OnSerialChange.Add( new InputChangeHandlerWrapper( RX__DOLLAR___OnChange_13, false ) );
    
    _SplusNVRAM.PopulateCustomAttributeList( true );
    
    // NVRAM is given the structure whose GPIMODE FunctionMain and SET_GPI_MODE read and write.
    NVRAM = _SplusNVRAM;
    
}

public override void LogosSimplSharpInitialize()
{
    
    
}

public UserModuleClass_ZALLATRA ( string InstanceName, string ReferenceID, CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}


/// <summary>
/// Returns 1 for null and 0 otherwise, an integer truth value like the module's other tests.
/// </summary>
public int IsNull ( object obj ){ return (obj == null) ? 1 : 0; }
}
}
