/*
 * Restaurant status effects in a Flags enum: None is 0, and each member from OneTableMax to
 * LeaveExtendedDirt takes one bit, 1 through 0x800000, so those can be combined and tested with
 * bitwise operators. The seasonal members after them use consecutive numbers above 0x800000 rather
 * than single bits.
 */
using System;

namespace KitchenData
{
    [Flags]
    public enum RestaurantStatus
    {
        None = 0,
        OneTableMax = 1,
        NoQueueReset = 2,
        StartWithDay4 = 4,
        CustomersAfterClosingTime = 8,
        CustomersLosePatienceInRoom = 0x10,
        MorningRush = 0x20,
        LunchRush = 0x40,
        DinnerRush = 0x80,
        CustomersSlowPlayers = 0x100,
        CustomersOrderImmediately = 0x200,
        ClearMoneyAtStartOfDay = 0x400,
        RandomOrderSatisfaction = 0x800,
        MessRangeIncrease = 0x1000,
        FreeMoneyOnStart = 0x2000,
        HasQueuePatienceBoost = 0x4000,
        PreparationTime = 0x8000,
        ExtraLivesRegenerate = 0x10000,
        HiddenProgressBars = 0x20000,
        HiddenPatienceBars = 0x40000,
        OrdersOnlyWhenClose = 0x80000,
        CustomersAllRush = 0x100000,
        CustomersGetSlowed = 0x200000,
        PayBasedOnPatience = 0x400000,
        LeaveExtendedDirt = 0x800000,
        /// <summary>
        /// 8388609 is 0x800000 | 1, so HalloweenTrickConstantMess contains the bits of
        /// LeaveExtendedDirt and OneTableMax, and HasFlag on either returns true for it; every
        /// later member likewise contains 0x800000 plus low bits, for example 8388610 contains
        /// NoQueueReset. No member takes 8388621, 8388622, 8388636 or 8388637.
        /// </summary>
        HalloweenTrickConstantMess = 8388609,
        HalloweenTrickRandomFires = 8388610,
        HalloweenTrickSlowPlayers = 8388612,
        HalloweenTrickSoloDining = 8388613,
        HalloweenTrickMaxDiningGroups = 8388614,
        HalloweenTrickResearchCausesFires = 8388615,
        HalloweenTrickSlowConveyors = 8388616,
        HalloweenTrickCustomersStartFiresWhenLeaving = 8388617,
        HalloweenTrickAutoBookingDesk = 8388618,
        HalloweenTrickPlayersSwapPlacesRandomly = 8388619,
        HalloweenTrickAllPlayersWearSlippers = 8388620,
        HalloweenTreatFreeMoney = 8388623,
        HalloweenTreatAppliance = 8388624,
        HalloweenTreatExtraBlueprints = 8388625,
        HalloweenTreatAllOrdersEqual = 8388626,
        HalloweenTreatBoostSpeed = 8388627,
        HalloweenTreatSpeedyCustomers = 8388628,
        HalloweenTreatQuickThinkingCustomers = 8388629,
        HalloweenTreatDoubleMoneyFromBookingDesk = 8388630,
        HalloweenTreatDoubleProcessSpeed = 8388631,
        HalloweenTreatGhostPlayers = 8388632,
        HalloweenTreatVIP = 8388633,
        HalloweenTreatInvertedSpeedChanges = 8388634,
        HalloweenTreatPlatesReturnedClean = 8388635,
        HalloweenTreatCustomersAreCats = 8388638,
        AutumnGroupSizesGroup = 8388639,
        ChristmasConveyors = 8388640,
        JanuaryRedEnvelopes = 8388641
    }
}
