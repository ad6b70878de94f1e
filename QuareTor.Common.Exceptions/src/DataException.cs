namespace QuareTor.Common.Exceptions
{
    /// <summary>
    /// 데이터가 잘못되었을 때 발생하는 예외
    /// </summary>
    public class InvalidDataException : System.Exception
    {
        /// <summary>
        /// This shares its simple name with System.IO.InvalidDataException, so a file importing
        /// both namespaces must qualify whichever one it means. The message constructor is the only
        /// one here, so every throw site has to supply text.
        /// </summary>
        public InvalidDataException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// 최대값 초과에 대한 예외
    /// </summary>
    public class MaxOverException : System.Exception
    {
        /// <summary>
        /// This is kept separate from MinBelowException so that callers can tell which bound was
        /// crossed by the exception type alone.
        /// </summary>
        public MaxOverException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// 최소값 미달에 대한 예외
    /// </summary>
    public class MinBelowException : System.Exception
    {
        public MinBelowException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// 범위초과에 대한 예외
    /// </summary>
    public class OutOfRangeException : System.Exception
    {
        /// <summary>
        /// This is not related to System.ArgumentOutOfRangeException, so a catch for that type will
        /// not take this one.
        /// </summary>
        public OutOfRangeException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// 원하는 데이터를 찾지 못했을 때 발생하는 예외
    /// </summary>
    public class DataNotFoundException : System.Exception
    {
        public DataNotFoundException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// 중복된 UnitName에 대한 예외
    /// </summary>
    public class DuplicateUnitNameException : System.Exception
    {
        /// <summary>
        /// The constructor accepts any message. Naming the duplicated unit inside it is left to the
        /// caller.
        /// </summary>
        public DuplicateUnitNameException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// 데이터 변경을 시도했으나 오작동 우려로 인해 변경이 불가능할 때 발생하는 예외
    /// </summary>
    public class DataCannotChangeException : System.Exception
    {
        /// <summary>
        /// This is raised to refuse a change, so the data should still hold its previous value when
        /// it is caught.
        /// </summary>
        public DataCannotChangeException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Unit의 Register 요청이 실패할 때 발생하는 예외
    /// </summary>
    public class UnitCannotRegistException : System.Exception
    {
        public UnitCannotRegistException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Mux.dll의 함수 호출이 실패할 때 발생하는 예외
    /// </summary>
    public class MuxDllFailureException : System.Exception
    {
        /// <summary>
        /// Only the message carries the failing call's details. No error code or inner exception is
        /// kept.
        /// </summary>
        public MuxDllFailureException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// 다운로더 dll의 함수 호출이 실패할 때 발생하는 예외
    /// </summary>
    public class DownloaderDllFailureException : System.Exception
    {
        public DownloaderDllFailureException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Xml파일을 생성하지 못할 때 발생하는 예외
    /// </summary>
    public class XmlFileCannotCreateException : System.Exception
    {
        public XmlFileCannotCreateException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// 폴더나 파일을 생성하지 못할 때 발생하는 예외
    /// </summary>
    public class FileOrFolderCannotCreateException : System.Exception
    {
        public FileOrFolderCannotCreateException(string message)
            : base(message)
        {
        }
    }
}
