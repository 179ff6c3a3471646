using System;

namespace RecoderProject
{
    /// <summary>
    /// A STATUS_MESSAGE (Message) or STATUS_VALUE (Value, a percentage) line of RecoderAnalyser.
    /// </summary>
    public class StatusChangedEventArgs : EventArgs
    {
        public String Message { get; private set; }
        public int Value { get; private set; }
        public StatusType Type { get; private set; }

        public StatusChangedEventArgs(String message, int value, StatusType type)
        {
            Message = message;
            Value = value;
            Type = type;
        }
    }

    /// <summary>
    /// An ERROR_NUMn line of RecoderAnalyser.
    /// </summary>
    public class ErrorReceivedEventArgs : EventArgs
    {
        public String Message { get; private set; }
        public int Number { get; private set; }

        public ErrorReceivedEventArgs(String message, int number)
        {
            Message = message;
            Number = number;
        }
    }

    /// <summary>
    /// A WARNING line of RecoderAnalyser.
    /// </summary>
    public class WarningReceivedEventArgs : EventArgs
    {
        public String Message { get; private set; }

        public WarningReceivedEventArgs(String message)
        {
            Message = message;
        }
    }

    /// <summary>
    /// The end of a RecoderAnalyser run, with or without errors.
    /// </summary>
    public class ProcessCompleteEventArgs : EventArgs
    {
        public String Message { get; private set; }

        public ProcessCompleteEventArgs(String message)
        {
            Message = message;
        }
    }
}
