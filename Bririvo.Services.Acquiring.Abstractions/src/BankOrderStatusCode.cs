/*
 * Order states as a bank reports them, numbered 0 to 6 in declared order.
 */
namespace Bririvo.Services.Acquiring.Abstractions;

public enum BankOrderStatusCode
{
    Registered = 0,
    Holded,
    Authorized,
    Canceled,
    Refunded,
    CancelPending,
    Declined
}
