/*
 * Carries only an email address, for the forgotten-password flow.
 */
using DallaVik.Data.Entities;
using DallaVik.Data.Interfaces;

namespace DallaVik.Business.Models
{
    public class ForgottenPasswordModel
    {
        public string Email { get; set; }
    }
}
