/*
 * Three fee amounts as doubles, all in one currency given as text.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide
{
    public class Tariff
    {
        public double LocalFee { get; set; }

        public double LocalKmFee { get; set; }

        public double LocalWaitFee { get; set; }

        public String Currency { get; set; }
    }
}
