INSERT INTO RemittanceAdvice (XML_UID, IsTaxInvoice) VALUES (1, 1), (2, 0)
