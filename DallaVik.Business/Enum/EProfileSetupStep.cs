/*
 * Profile setup steps, each gated by a matching IFeaturesService check.
 */
using System;

namespace DallaVik.Business.Enum
{
    public enum EProfileSetupStep
    {
        YourDetails,
        Qol,
        Hlq,
        Interests,
        AddPatient
    }
}
