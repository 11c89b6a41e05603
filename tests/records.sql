INSERT INTO RemittanceAdvice (XML_UID, IsTaxInvoice, EAN_Number) VALUES (1, 1, ''), (2, 0, ''), (3, 1, '6001')
