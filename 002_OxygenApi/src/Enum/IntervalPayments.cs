/*
 * Payment interval with implicit values Month 0 and Year 1, making Month the default.
 */
using OxygenApi.Models;
using System;

namespace OxygenApi.Enum
{
    public enum IntervalPayments
    {
        Month,
        Year
    }
}
