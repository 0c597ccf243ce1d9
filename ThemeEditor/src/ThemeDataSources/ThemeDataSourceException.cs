using System;

namespace ThemeDataSources
{
   /// <summary>
   /// Base for theme data source exceptions
   /// </summary>
   [Serializable]
   public class ThemeDataSourceException:Exception
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="ThemeDataSourceException"/> class.
      /// </summary>
      public ThemeDataSourceException()
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="ThemeDataSourceException"/> class.
      /// </summary>
      /// <param name="message">The message.</param>
      public ThemeDataSourceException(string message):base(message)
      {
      }
      
      /// <summary>
      /// Initializes a new instance of the <see cref="ThemeDataSourceException"/> class.
      /// </summary>
      /// <param name="message">The message.</param>
      /// <param name="innerException">The inner exception.</param>
      public ThemeDataSourceException(string message, Exception innerException):base(message, innerException)
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="ThemeDataSourceException"/> class with
      /// serialized data.
      /// </summary>
      /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
      /// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
      protected ThemeDataSourceException(System.Runtime.Serialization.SerializationInfo info,
         System.Runtime.Serialization.StreamingContext context):base(info, context)
      {
      }
   }

   /// <summary>
   /// Indicates that a theme or themedata specified is not found
   /// at that location
   /// </summary>
   [Serializable]
   public class ThemeNotFoundException:ThemeDataSourceException
   {
      
      /// <summary>
      /// Initializes a new instance of the <see cref="ThemeNotFoundException"/> class.
      /// </summary>
      public ThemeNotFoundException()
      {

      }

      /// <summary>
      /// Initializes a new instance of the <see cref="ThemeNotFoundException"/> class.
      /// </summary>
      /// <param name="message">The message.</param>
      public ThemeNotFoundException(string message):base(message)
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="ThemeNotFoundException"/> class.
      /// </summary>
      /// <param name="message">The message.</param>
      /// <param name="innerException">The inner exception.</param>
      public ThemeNotFoundException(string message, Exception innerException):base(message, innerException)
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="ThemeNotFoundException"/> class with
      /// serialized data.
      /// </summary>
      /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
      /// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
      protected ThemeNotFoundException(System.Runtime.Serialization.SerializationInfo info,
         System.Runtime.Serialization.StreamingContext context):base(info, context)
      {
      }
   }

   /// <summary>
   /// Indicates an exception while doing file i/o
   /// </summary>
   [Serializable]
   public class DataIOException:ThemeDataSourceException
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="DataIOException"/> class.
      /// </summary>
      public DataIOException()
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="DataIOException"/> class.
      /// </summary>
      /// <param name="message">The message.</param>
      public DataIOException(string message):base(message)
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="DataIOException"/> class.
      /// </summary>
      /// <param name="message">The message.</param>
      /// <param name="innerException">The inner exception.</param>
      public DataIOException(string message, Exception innerException):base(message, innerException)
      {
      }
      
      /// <summary>
      /// Initializes a new instance of the <see cref="DataIOException"/> class with
      /// serialized data.
      /// </summary>
      /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
      /// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
      protected DataIOException(System.Runtime.Serialization.SerializationInfo info,
         System.Runtime.Serialization.StreamingContext context):base(info, context)
      {
      }
   }

   /// <summary>
   /// Indicates the user is not permitted to make the request
   /// </summary>
   [Serializable]
   public class PermissionDeniedException:ThemeDataSourceException
   {
      
      /// <summary>
      /// Initializes a new instance of the <see cref="PermissionDeniedException"/> class.
      /// </summary>
      public PermissionDeniedException()
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="PermissionDeniedException"/> class.
      /// </summary>
      /// <param name="message">The message.</param>
      public PermissionDeniedException(string message):base(message)
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="PermissionDeniedException"/> class.
      /// </summary>
      /// <param name="message">The message.</param>
      /// <param name="innerException">The inner exception.</param>
      public PermissionDeniedException(string message, Exception innerException):base(message, innerException)
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="PermissionDeniedException"/> class with
      /// serialized data.
      /// </summary>
      /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
      /// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
      protected PermissionDeniedException(System.Runtime.Serialization.SerializationInfo info,
         System.Runtime.Serialization.StreamingContext context):base(info, context)
      {
      }
   }
}
