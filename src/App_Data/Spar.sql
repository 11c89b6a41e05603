CREATE TABLE RemittanceAdvice (XML_UID int PRIMARY KEY, IsTaxInvoice int, LastViewedDate nvarchar(50), EAN_Number nvarchar(50))
GO
CREATE PROCEDURE updateRAViewedDate @LastViewedDate nvarchar(50), @XML_UID int, @EAN_Number nvarchar(50) AS
UPDATE RemittanceAdvice SET LastViewedDate = @LastViewedDate WHERE XML_UID = @XML_UID AND EAN_Number = @EAN_Number;
SELECT IsTaxInvoice FROM RemittanceAdvice WHERE XML_UID = @XML_UID AND EAN_Number = @EAN_Number
