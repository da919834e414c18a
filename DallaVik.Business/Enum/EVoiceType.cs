/*
 * Voice gender choice, male or female, valued 0 and 1.
 */
using System;

namespace DallaVik.Business.Enum
{
    public enum EVoiceType
    {
        Male,
        Female
    }
}
