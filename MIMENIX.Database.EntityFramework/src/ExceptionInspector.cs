using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Runtime.Remoting.Contexts;
using System.Data.Entity;

namespace MIMENIX.Database.EntityFramework
{
    /// <summary>
    /// Represents an inspector for exception visitors. Used to differentiate between ADO-NET and Entity Framework exceptions.
    /// </summary>
    public sealed class ExceptionInspector
    {
        /// <summary>
        /// Lazy initializer of the instance, so it is only created on demand and only once.
        /// </summary>
        private static readonly Lazy<ExceptionInspector> msro_oLazyInitializer = new Lazy<ExceptionInspector>(() => new ExceptionInspector());

        /// <summary>
        /// Holds all registered visitors, dependent on the exception type. New visitors can be registered.
        /// </summary>
        private readonly ConcurrentDictionary<Type, Action<Exception>> m_oVisitors;

        /// <summary>
        /// Gets the current instance of this singleton.
        /// </summary>
        public static ExceptionInspector Instance
        {
            // Every context shares this instance, so visitors registered anywhere apply to all
            // saves in the process.
            get { return msro_oLazyInitializer.Value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionInspector"/> class.
        /// </summary>
        private ExceptionInspector()
        {
            // Initialize the empty dictionary of visitors.
            m_oVisitors = new ConcurrentDictionary<Type, Action<Exception>>();
        }

        /// <summary>
        /// Registers the exception visitor for the given exception type.
        /// </summary>
        /// <param name="p_oExceptionType">Type of the exception the visitor can handle.</param>
        /// <param name="p_oVisitor">The visitor to invoke on exception.</param>
        /// <returns><c>true</c> if added, <c>false</c> already registered.</returns>
        public bool RegisterVisitor(Type p_oExceptionType, IExceptionVisitor p_oVisitor)
        {
            // Registration is first-wins: a second visitor for the same type is rejected and false
            // is returned.
            return m_oVisitors.TryAdd(p_oExceptionType, p_oVisitor.Visit);
        }

        /// <summary>
        /// Registers the exception visitor without having to provide a dedicated type.
        /// </summary>
        /// <typeparam name="T">Type of the exception the visitor can handle.</typeparam>
        /// <param name="p_oDelegate">The delegate to invoke on exception.</param>
        /// <returns><c>true</c> if added, <c>false</c> already registered.</returns>
        public bool RegisterVisitor<T>(Action<T> p_oDelegate) where T : Exception
        {
            // The cast is safe because Visit looks visitors up by the exact runtime type, which
            // equals T.
            return m_oVisitors.TryAdd(typeof(T), e => p_oDelegate((T)e));
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            m_oVisitors.Clear();
        }

        /// <summary>
        /// Visits the database specific specified exception, tries to provide database specific handling.
        /// </summary>
        /// <param name="p_oException">The database dependent exception.</param>
        /// <returns><c>true</c> if exception has been handled, <c>false</c> otherwise.</returns>
        public bool Visit(Exception p_oException)
        {
            Action<Exception> visitor;
            // The lookup uses the exact runtime type, so a visitor registered for a base exception
            // type is not called for derived types.
            var found = m_oVisitors.TryGetValue(p_oException.GetType(), out visitor);

            if (found)
            {
                // Any exception thrown by the visitor propagates to the caller, which is how a
                // visitor replaces the original error.
                visitor(p_oException);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the innermost exception message of a inner exception. For instance this can be used
        /// to get a specific error that is more user friendly than the general outer exception.
        /// </summary>
        /// <param name="p_oException">The outer exception.</param>
        /// <returns>Message of the innermost exception.</returns>
        public static string GetInnermostMessage(Exception p_oException)
        {
            return GetInnermostException(p_oException).Message;
        }

        /// <summary>
        /// Gets the innermost exception of the inner exception. For instance this can be used
        /// to get a specific error that is more user friendly than the general outer exception.
        /// </summary>
        /// <param name="p_oException">The outer exception.</param>
        /// <returns>The innermost exception.</returns>
        public static Exception GetInnermostException(Exception p_oException)
        {
            Exception innerMostException;

            // Follows the InnerException chain to its end; an exception without an inner exception
            // returns itself.
            for (innerMostException = p_oException; innerMostException.InnerException != null; innerMostException = innerMostException.InnerException)
            { }

            return innerMostException;
        }

        /// <summary>
        /// Gets in order all inner exception including the exception which has been passed to the function.
        /// </summary>
        /// <param name="p_oException">Original exception.</param>
        /// <returns>Enumeration of all exception.</returns>
        public static IEnumerable<Exception> GetInnerExceptions(Exception p_oException)
        {
            Exception exception = p_oException;
            var exceptions = new List<Exception>();

            do
            {
                exceptions.Add(exception);
                exception = exception.InnerException;
            }
            while (exception != null);

            // Reversed so the innermost exception comes first and the passed exception last; the
            // list is never empty because it always contains the exception itself.
            return exceptions.AsEnumerable().Reverse();
        }

        /// <summary>
        /// The exception visitor interface to implement. Visits the specified exception, type will be determines
        /// by implemented function. Can be registered as exception handler providing database specific exception
        /// visitors.
        /// </summary>
        public interface IExceptionVisitor
        {
            /// <summary>
            /// Visits the specified exception.
            /// </summary>
            /// <param name="p_oException">The database specific exception.</param>
            void Visit(Exception p_oException);
        }
    }
}
