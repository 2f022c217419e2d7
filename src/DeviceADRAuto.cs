/*
 * Wraps the text command protocol of an automatic ADR device for closed-loop control. Read methods
 * send a query through the inherited SendCommand, parse the reply fields, and report success as a
 * bool, turning any parse exception into false. Write methods format values into a command string
 * and return SendCommand's result directly. The static helpers turn FSMAuto states into display
 * text and one-letter legends without needing a device.
 */
using System;

namespace BRAMEDEX
{
    public class DeviceADRAuto: DeviceADR
    {
        public DeviceADRAuto(CommsInterface commsifc) : base(Device.BRAMEDEXProduct.ADRAuto, commsifc) { }

        // Closed loop control

        public enum FSMAuto
        {
            /// <summary>
            /// Members take the values 0 to 7 in declaration order, so reordering them changes the
            /// number each state maps to.
            /// </summary>
            AUTO_IDLE,
            AUTO_GOTO_PUMP_BASE,
            AUTO_WAIT_TO_TARE,
            AUTO_WAIT_FOR_CLOSE,
            AUTO_WAIT_FOR_OFFSET_FORCE,
            AUTO_BOARD_CONTROL,
            AUTO_ACTIVATE_CONTROL,
            AUTO_CLOSED_LOOP_CONTROL,
        }

        /// <summary>
        /// Snapshot filled by ReadPIDStatus; that method never sets State, so State keeps whatever
        /// the caller put there.
        /// </summary>
        public struct PIDStatus
        {
            public FSMAuto State;
            public float Setpoint;
            public float Feedback;
            /// <summary>
            /// Not sent by the device; ReadPIDStatus computes it as Setpoint minus Feedback, e.g.
            /// 5.0 and 4.2 give about 0.8.
            /// </summary>
            public float Error;
            public float ErrorSum;
            public float Drive;
            public float Position;
            public float kp;
            public float ki;
        }

        public bool ReadPIDStatus(ref PIDStatus pidStatus)
        {
            string[] reply;
            bool good = SendCommand("R_PIDST", out reply);
            // Seven fields are needed and extra fields are ignored; a short or failed reply leaves
            // pidStatus untouched.
            if (good && reply.Length>=7)
            {
                try
                {
                    // Each field is parsed as a base-16 unsigned integer and converted by
                    // Convert_U32_FP. If one fails, fields already assigned keep their new values,
                    // so the struct can be partly updated when false is returned.
                    pidStatus.Setpoint = Convert_U32_FP(Convert.ToUInt32(reply[0], 16));
                    pidStatus.Feedback = Convert_U32_FP(Convert.ToUInt32(reply[1], 16));
                    pidStatus.Error    = pidStatus.Setpoint - pidStatus.Feedback;
                    pidStatus.ErrorSum = Convert_U32_FP(Convert.ToUInt32(reply[2], 16));
                    pidStatus.Drive    = Convert_U32_FP(Convert.ToUInt32(reply[3], 16));
                    pidStatus.Position = Convert_U32_FP(Convert.ToUInt32(reply[4], 16));
                    pidStatus.kp       = Convert_U32_FP(Convert.ToUInt32(reply[5], 16));
                    pidStatus.ki       = Convert_U32_FP(Convert.ToUInt32(reply[6], 16));
                }
                catch (Exception)
                {
                    good = false;
                }
            }
            else
            {
                good = false;
            }
            return good;
        }

        public bool ReadPIDRow(int row, out float[] settings)
        {
            string[] reply;
            float[] set = new float[4];
            // The row number is sent as decimal text; the reply must hold at least four fields,
            // and extras are ignored.
            bool good = SendCommand("R_PID " + row.ToString(), out reply) &&
                        (reply.Length >= 4);
            if (good)
            {
                try
                {
                    // Fields are read as decimal floats with Convert.ToSingle, which follows the
                    // current culture; on a failure the array keeps zeros from the first unparsed
                    // field onward.
                    set[0] = Convert.ToSingle(reply[0]);
                    set[1] = Convert.ToSingle(reply[1]);
                    set[2] = Convert.ToSingle(reply[2]);
                    set[3] = Convert.ToSingle(reply[3]);
                }
                catch (Exception)
                {
                    good = false;
                }
            }
            // settings is always assigned, so callers get a four-element array even when false is
            // returned.
            settings = set;
            return good;
        }

        public bool WritePIDRow(int row, float[] PID)
        {
            // PID must hold at least four values or indexing throws; only the first four are sent.
            string msg = string.Format("W_PID {0} {1} {2} {3} {4}",
                                        row, PID[0], PID[1], PID[2], PID[3]);
            string reply;
            return SendCommand(msg, out reply);
        }

        /// <summary>
        /// Read valve offset and delay time stored in flash memory
        /// </summary>
        /// <param name="offsetScaler"></param> deprecated, not used
        /// <param name="delay_ms"></param>
        /// <param name="valveOffset"></param> current drive setting to maintain valve at force offset
        /// <returns></returns>
        public bool ReadValveOffset(out float offsetScaler, out uint delay_ms, out float valveOffset)
        {
            float offScale = 0;
            uint dly = 0;
            float offset = 0;
            string reply;
            bool good = SendCommand("R_VOFFS", out reply);
            if (good)
            {
                // Splitting on single spaces means a doubled space yields an empty field and
                // changes the count.
                string[] parsed = reply.Split(' ');
                // A reply without exactly three fields fails like one that does not convert.
                if (parsed!=null && parsed.Length==3)
                {
                    try
                    {
                        offScale = Convert.ToSingle(parsed[0]);
                        dly = Convert.ToUInt32(parsed[1]);
                        offset = Convert.ToSingle(parsed[2]);
                    }
                    catch
                    {
                        good = false;
                    }
                }
                else
                    good = false;
            }
            // Outputs are zero unless parsing reached them; on a mid-parse failure, earlier fields
            // keep their parsed values.
            offsetScaler = offScale;
            delay_ms = dly;
            valveOffset = offset;
            return good;
        }

        public bool WriteValveOffset(float offsetScaler, uint delay_ms)
        {
            string reply;
            // Only the scaler and delay are written; the valve offset reported by ReadValveOffset
            // has no write here.
            string cmdstr = string.Format("W_VOFFS {0} {1}", offsetScaler, delay_ms);
            return SendCommand(cmdstr, out reply);
        }

        public bool ReadTareDelay(out uint delay_ms)
        {
            uint dly = 0;
            string reply;
            bool good = SendCommand("R_TAREDLY", out reply);
            if (good)
            {
                // The whole reply must be one unsigned integer; any failure leaves delay_ms at 0.
                try { dly = Convert.ToUInt32(reply); }
                catch { good = false; }
            }
            delay_ms = dly;
            return good;
        }

        public bool WriteTareDelay(uint delay_ms)
        {
            string reply;
            string cmdstr = string.Format("W_TAREDLY {0}", delay_ms);
            return SendCommand(cmdstr, out reply);
        }

        public bool ReadForceStep(out float kN)
        {
            // Parsing is left to the SendCommand overload that yields a float directly.
            return SendCommand("R_FORCESTEP", out kN);
        }

        public bool WriteForceStep(float kN)
        {
            string reply;
            return SendCommand(string.Format("W_FORCESTEP {0}", kN), out reply);
        }

        // helper functions

        public static string GetFSMStateDescription(FSMAuto state)
        {
            string desc;
            switch (state)
            {
                case FSMAuto.AUTO_IDLE:
                    desc = "Idle";
                    break;
                case FSMAuto.AUTO_GOTO_PUMP_BASE:
                    desc = "Goto pump base";
                    break;
                case FSMAuto.AUTO_WAIT_TO_TARE:
                    desc = "Wait tare";
                    break;
                case FSMAuto.AUTO_WAIT_FOR_CLOSE:
                    desc = "Wait close";
                    break;
                case FSMAuto.AUTO_WAIT_FOR_OFFSET_FORCE:
                    desc = "Wait offset";
                    break;
                case FSMAuto.AUTO_BOARD_CONTROL:
                    desc = "Board mode";
                    break;
                case FSMAuto.AUTO_ACTIVATE_CONTROL:
                    desc = "Pre closed loop";
                    break;
                case FSMAuto.AUTO_CLOSED_LOOP_CONTROL:
                    desc = "Closed loop";
                    break;
                // Values outside the declared states, such as a cast integer, fall through to
                // Unknown.
                default:
                    desc = "Unknown";
                    break;
            }
            return desc;
        }

        public static string GetFSMStateLegend(FSMAuto state)
        {
            string desc;
            switch (state)
            {
                case FSMAuto.AUTO_IDLE:
                    // Idle has an empty legend, unlike every other state.
                    desc = "";
                    break;
                case FSMAuto.AUTO_GOTO_PUMP_BASE:
                    desc = "P";
                    break;
                case FSMAuto.AUTO_WAIT_TO_TARE:
                    desc = "T";
                    break;
                case FSMAuto.AUTO_WAIT_FOR_CLOSE:
                    desc = "D";
                    break;
                case FSMAuto.AUTO_WAIT_FOR_OFFSET_FORCE:
                    desc = "V";
                    break;
                case FSMAuto.AUTO_BOARD_CONTROL:
                    desc = "B";
                    break;
                case FSMAuto.AUTO_ACTIVATE_CONTROL:
                    // The activation and closed-loop states share the legend E, so the letter
                    // alone cannot tell them apart.
                    desc = "E";
                    break;
                case FSMAuto.AUTO_CLOSED_LOOP_CONTROL:
                    desc = "E";
                    break;
                default:
                    // The fallback is a whole word, not a single letter like the named states.
                    desc = "Unknown";
                    break;
            }
            return desc;
        }
    }

}
