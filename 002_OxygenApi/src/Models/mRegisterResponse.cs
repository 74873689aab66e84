/*
 * Registration response with exactly the members of mLoginResponse, kept as its own type.
 */
using Microsoft.AspNetCore.Mvc;
using OxygenApi.Models;

namespace OxygenApi.Models
{
    public class mRegisterResponse : mLoginResponse
    {
    }
}
