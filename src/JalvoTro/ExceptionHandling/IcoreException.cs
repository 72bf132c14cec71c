/*
 * Exception that carries a value of its own InvalidExceptionType enum. MessageReturn turns that
 * value into a message identifier string, and any value without a case maps to
 * "ErrMsgUnknownError".
 */
using System;

namespace JalvoTro.ExceptionHandling
{
    public class IcoreException:ApplicationException
    {
        public enum InvalidExceptionType
        {
           CannotChnageSystemCode = 1
        } 

        private InvalidExceptionType InvalidExceptionCatched;

        public IcoreException(InvalidExceptionType m_InvalidException)          
        { 
            InvalidExceptionCatched = m_InvalidException;

        }  

        /// <summary>
        /// returns an error messages based on the exception type set
        /// </summary>
        public string MessageReturn
        {
            get
            {
                // Only CannotChnageSystemCode has a case, so an enum value cast from any other
                // number falls through to the unknown-error identifier.
                switch (InvalidExceptionCatched)
                {
                    case InvalidExceptionType.CannotChnageSystemCode:
                        return "ErrMsgCannotChnageSystemCode";

                } 
                return "ErrMsgUnknownError";
            }
        }
    }
}
