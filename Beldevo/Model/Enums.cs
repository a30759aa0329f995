/*
 * Stored as numbers: account.Type holds Region as 0, School as 1.
 */
namespace Beldevo.Model.Enums;

public enum DataBaseOptions { Normal, Advanced }

public enum PasswordTypeOptions { SecondPassword }

public enum AccountTypeOptions { Region, School }
