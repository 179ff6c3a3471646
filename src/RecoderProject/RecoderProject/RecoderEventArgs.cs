using System;

namespace RecoderProject
{
    /// <summary>
    /// A STATUS_MESSAGE (Message) or STATUS_VALUE (Value, a percentage) line of RecoderAnalyser.
    /// </summary>
    public class StatusChangedEventArgs : EventArgs
    {
        private String _message;
        public String Message { get { return _message; } }

        private int _value;
        public int Value { get { return _value; } }

        private StatusType _type;
        public StatusType Type { get { return _type; } }

        public StatusChangedEventArgs(String message, int value, StatusType type)
        {
            _message = message;
            _value = value;
            _type = type;
        }
    }

    /// <summary>
    /// An ERROR_NUMn line of RecoderAnalyser.
    /// </summary>
    public class ErrorReceivedEventArgs : EventArgs
    {
        private String _message;
        public String Message { get { return _message; } }

        private int _number;
        public int Number { get { return _number; } }

        public ErrorReceivedEventArgs(String message, int number)
        {
            _message = message;
            _number = number;
        }
    }

    /// <summary>
    /// A WARNING line of RecoderAnalyser.
    /// </summary>
    public class WarningReceivedEventArgs : EventArgs
    {
        private String _message;
        public String Message { get { return _message; } }

        public WarningReceivedEventArgs(String message)
        {
            _message = message;
        }
    }

    /// <summary>
    /// The end of a RecoderAnalyser run, with or without errors.
    /// </summary>
    public class ProcessCompleteEventArgs : EventArgs
    {
        private String _message;
        public String Message { get { return _message; } }

        public ProcessCompleteEventArgs(String message)
        {
            _message = message;
        }
    }
}
