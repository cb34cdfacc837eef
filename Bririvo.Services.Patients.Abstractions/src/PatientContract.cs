/*
 * Patient contract summary as exchanged in JSON. The cards and phone go through custom converters,
 * and the derived permission and display properties are excluded from serialization. The contract
 * Type drives whether paying is allowed, whether the contract is a deposit, and the Russian title
 * and description texts.
 */
namespace Bririvo.Services.Patients.Abstractions
{
	using System;
	using Bririvo.Common;
	using Bririvo.Common.Extensions;
	using Newtonsoft.Json;

	public class PatientContract
	{
		public Guid Id { get; set; }
		/// <summary>
		/// Written as the card's Card string; on reading, the card type is inferred again from that
		/// string's prefix.
		/// </summary>
		[JsonConverter(typeof(PatientCardJsonConverter))]
		public PatientCard Card { get; set; }
		[JsonConverter(typeof(PatientCardJsonConverter))]
		public PatientCard PayCard { get; set; }
		public String AnonymizedName { get; set; }
		[JsonConverter(typeof(PhoneNumberJsonConverter))]
		public PhoneNumber Phone { get; set; }

		public PatientContractType Type { get; set; }
		public Int64 BalanceAmount { get; set; }
		public Int32 BillCount { get; set; }

		public String QrPassCode { get; set; }
		public DateTime? QrPassEntered { get; set; }
		public Boolean IsPassportVerified { get; set; }
		public Boolean IsSkipRegistration { get; set; }

		[JsonIgnore]
		public Boolean IsPayAllowed => Type == PatientContractType.Cash || Type == PatientContractType.Deposit;
		[JsonIgnore]
		public Boolean IsDeposit => Type == PatientContractType.Deposit;
		[JsonIgnore]
		public Boolean IsAppointmentAllowed => true;

		[JsonIgnore]
		public String TypeTitle
		{
			get
			{
				switch (this.Type)
				{
					case PatientContractType.Cash:
						return "Кассовый договор";
					case PatientContractType.Deposit:
						return "Депозитный договор";
					case PatientContractType.Budget:
						return "Госбюджет";
					case PatientContractType.Oms:
						return "ОМС";
					case PatientContractType.Dms:
						return "ДМС";
					// Unknown, and any unnamed numeric value, yields null rather than an empty
					// string.
					default:
						return null;
				}
			}
		}

		[JsonIgnore]
		public String TypeDescription
		{
			get
			{
				switch (Type)
				{
					case PatientContractType.Cash:
						return "доступна оплата счетов";
					case PatientContractType.Deposit:
						return "доступна оплата счетов и пополнение депозитного счёта";
					// Only cash and deposit contracts have a description; every other type gives
					// null.
					default:
						return null;
				}
			}
		}

		[JsonIgnore]
		public string BalanceAmountText => CurrencyExtensions.GetRoubleText(BalanceAmount);
	}

	public enum PatientContractType
	{
		Unknown,
		Cash,
		Deposit,
		Budget,
		Oms,
		Dms,
	}
}
