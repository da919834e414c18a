/*
 * Member roles with explicit values 0 to 2, checked by IUserService.IsInRole.
 */
using System;

namespace DallaVik.Business.Enum
{
    public enum EMemberType
    {
        Patient = 0,
        Carer = 1,
        DirectCustomer = 2
    }
}
