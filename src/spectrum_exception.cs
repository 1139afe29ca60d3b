/*
 * An application exception that carries an ExceptionLevel, and its constructors act on that level
 * at once. Warning is silent, Minor_Error shows an exclamation dialog, and Fatal_Error shows a
 * stop dialog and then calls MainFlow.Shutdown, all before the exception is thrown or caught.
 */
using System;
using System.Windows.Forms;

namespace Spectrum
{
    [Serializable()]
    public class spectrum_exception : ApplicationException
    {

        /// <summary>
        /// Fatal_Error is the default, and each public constructor overwrites it.
        /// </summary>
        private ExceptionLevel _Level = ExceptionLevel.Fatal_Error;
        public ExceptionLevel Level
        {
            get { return _Level; }
        }

        public spectrum_exception(ExceptionLevel level)
        {
            _Level = level;
            // With no message, the dialog shows the fixed text "Unknown Issue" while the base
            // Message keeps its default.
            FinalizeException("Unknown Issue");
        }
        public spectrum_exception(string message, ExceptionLevel level) : base(message)
        {
            _Level = level;
            FinalizeException(message);
        }
        public spectrum_exception(string message, ExceptionLevel level, Exception inner) : base(message, inner)
        {
            _Level = level;
            FinalizeException(message);
        }
        /// <summary>
        /// This constructor skips FinalizeException, so deserializing shows no dialog, causes no
        /// shutdown, and leaves Level at Fatal_Error.
        /// </summary>
        protected spectrum_exception(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        private void FinalizeException(string Message)
        {
            switch (_Level)
            {
                case ExceptionLevel.Warning:
                    break;
                case ExceptionLevel.Minor_Error:
                    MessageBox.Show(Message, "Minor Error...", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    break;
                case ExceptionLevel.Fatal_Error:
                    MessageBox.Show(Message, "Fatal Error...", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    MainFlow.Shutdown();
                break;
            }
        }

    }
}
