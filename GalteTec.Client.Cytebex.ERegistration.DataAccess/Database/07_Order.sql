-- Orders and their delivery lines (from the CRM), and the orders patients ask for (OrderDataProvider).
CREATE TABLE [Order] (
    OrderId CHAR(36) NOT NULL PRIMARY KEY,
    PatientId CHAR(36) NOT NULL,
    OrderNumber VARCHAR(100) NOT NULL,
    DispatchDate DATETIME NULL,
    OrderPostCode VARCHAR(500) NULL,
    StandardMonthlyOrder VARCHAR(100) NULL,
    CrmCourierId VARCHAR(100) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL,
    UNIQUE KEY UX_Order_PatientNumber (PatientId, OrderNumber)
);

CREATE TABLE OrderLine (
    OrderLineId CHAR(36) NOT NULL PRIMARY KEY,
    OrderId CHAR(36) NOT NULL,
    CrmDeliveryLineId VARCHAR(100) NULL,
    ProductId CHAR(36) NULL,
    Quantity INT NOT NULL DEFAULT 0,
    DeliveryReferenceNumber VARCHAR(100) NULL,
    CostPerProduct DECIMAL(18, 2) NULL,
    CostPerLine DECIMAL(18, 2) NULL,
    DispatchDate DATETIME NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL,
    KEY IX_OrderLine_Order (OrderId)
);

-- Orders a patient (or their HCP) asks for; lines of one request share OrderGroupId. Delivery name and
-- address and the product description arrive encrypted.
CREATE TABLE PatientCreateOrder (
    PatientCreateOrderId CHAR(36) NOT NULL PRIMARY KEY,
    PatientCreateOrderAutoNumber INT NOT NULL AUTO_INCREMENT UNIQUE,
    PatientId CHAR(36) NOT NULL,
    OrderGroupId VARCHAR(100) NULL,
    OrderCrmReference VARCHAR(100) NULL,
    ProductId CHAR(36) NULL,
    ProductDescription TEXT NULL,
    DeliveryDate DATETIME NOT NULL,
    DeliveryNameAddressId CHAR(36) NULL,
    DeliveryNameAddress TEXT NULL,
    Quantity INT NOT NULL DEFAULT 0,
    H2HApprovedQuantity INT NULL,
    OrderStatus VARCHAR(50) NOT NULL DEFAULT 'Submitted',
    CreatedBy CHAR(36) NULL,
    ModifiedBy CHAR(36) NULL,
    DateCreated DATETIME NOT NULL,
    DateModified DATETIME NOT NULL,
    KEY IX_PatientCreateOrder_Patient (PatientId)
);

DELIMITER $$

-- A new order header; the patient's order number already used gives OrderExistsForPatient (10050).
CREATE OR REPLACE PROCEDURE OrderCreate(IN PatientId CHAR(36), IN OrderNumber VARCHAR(100), IN DispatchDate DATETIME)
BEGIN
    DECLARE id CHAR(36) DEFAULT UUID();
    IF EXISTS (SELECT 1 FROM [Order] o WHERE o.PatientId = PatientId AND o.OrderNumber = OrderNumber) THEN
        SELECT 10050 AS ResponseCode, NULL AS OrderId;
    ELSE
        INSERT INTO [Order] (OrderId, PatientId, OrderNumber, DispatchDate, DateCreated, DateModified)
        VALUES (id, PatientId, OrderNumber, DispatchDate, NOW(), NOW());
        SELECT 10000 AS ResponseCode, id AS OrderId;
    END IF;
END$$

-- A delivery line of the patient's order (by order number; the header is made or brought up to date from
-- the line's order fields). A line whose CRM delivery line id the order already has is updated
-- (OrderDeliveryLineUpdateForPatient, 10052) or, when nothing differs, left (OrderDeliveryLineExistsForPatient, 10051).
CREATE OR REPLACE PROCEDURE OrderLineCreate(IN CostPerLine DECIMAL(18, 2), IN CostPerProduct VARCHAR(50),
    IN DeliveryReferenceNumber VARCHAR(100), IN ProductId CHAR(36), IN Quantity INT, IN DispatchDate DATETIME,
    IN CrmDeliveryLineId VARCHAR(100), IN PatientId CHAR(36), IN OrderNumber VARCHAR(100),
    IN OrderDispatchDate DATETIME, IN OrderPostCode VARCHAR(500), IN StandardMonthlyOrder VARCHAR(100),
    IN CrmCourierId VARCHAR(100))
BEGIN
    DECLARE oid CHAR(36);
    DECLARE lid CHAR(36);
    DECLARE cost DECIMAL(18, 2) DEFAULT CAST(NULLIF(CostPerProduct, '') AS DECIMAL(18, 2));
    SELECT o.OrderId INTO oid FROM [Order] o WHERE o.PatientId = PatientId AND o.OrderNumber = OrderNumber;
    IF oid IS NULL THEN
        SET oid = UUID();
        INSERT INTO [Order] (OrderId, PatientId, OrderNumber, DispatchDate, OrderPostCode, StandardMonthlyOrder,
                             CrmCourierId, DateCreated, DateModified)
        VALUES (oid, PatientId, OrderNumber, OrderDispatchDate, OrderPostCode, StandardMonthlyOrder, CrmCourierId,
                NOW(), NOW());
    ELSE
        UPDATE [Order] o SET o.DispatchDate = COALESCE(OrderDispatchDate, o.DispatchDate),
            o.OrderPostCode = COALESCE(OrderPostCode, o.OrderPostCode),
            o.StandardMonthlyOrder = COALESCE(StandardMonthlyOrder, o.StandardMonthlyOrder),
            o.CrmCourierId = COALESCE(CrmCourierId, o.CrmCourierId), o.DateModified = NOW()
        WHERE o.OrderId = oid;
    END IF;
    SELECT l.OrderLineId INTO lid FROM OrderLine l WHERE l.OrderId = oid AND l.CrmDeliveryLineId = CrmDeliveryLineId LIMIT 1;
    IF lid IS NULL THEN
        INSERT INTO OrderLine (OrderLineId, OrderId, CrmDeliveryLineId, ProductId, Quantity, DeliveryReferenceNumber,
                               CostPerProduct, CostPerLine, DispatchDate, DateCreated, DateModified)
        VALUES (UUID(), oid, CrmDeliveryLineId, ProductId, IFNULL(Quantity, 0), DeliveryReferenceNumber, cost,
                CostPerLine, DispatchDate, NOW(), NOW());
        SELECT 10000 AS ResponseCode;
    ELSEIF EXISTS (SELECT 1 FROM OrderLine l WHERE l.OrderLineId = lid AND l.ProductId <=> ProductId
                   AND l.Quantity <=> IFNULL(Quantity, 0) AND l.DeliveryReferenceNumber <=> DeliveryReferenceNumber
                   AND l.CostPerProduct <=> cost AND l.CostPerLine <=> CostPerLine AND l.DispatchDate <=> DispatchDate) THEN
        SELECT 10051 AS ResponseCode;
    ELSE
        UPDATE OrderLine l SET l.ProductId = ProductId, l.Quantity = IFNULL(Quantity, 0),
            l.DeliveryReferenceNumber = DeliveryReferenceNumber, l.CostPerProduct = cost, l.CostPerLine = CostPerLine,
            l.DispatchDate = DispatchDate, l.DateModified = NOW()
        WHERE l.OrderLineId = lid;
        SELECT 10052 AS ResponseCode;
    END IF;
END$$

-- A patient's order lines with their orders, newest dispatch first.
CREATE OR REPLACE PROCEDURE PatientOrderSearch(IN patientId CHAR(36))
BEGIN
    SELECT o.OrderId, o.OrderNumber, o.DispatchDate AS OrderDispatchDate, o.OrderPostCode, o.StandardMonthlyOrder,
           o.CrmCourierId, l.OrderLineId, l.CrmDeliveryLineId, l.ProductId, p.ProductDescription, p.ListNumber,
           l.Quantity, l.DeliveryReferenceNumber, l.CostPerProduct, l.CostPerLine, l.DispatchDate
    FROM [Order] o
    JOIN OrderLine l ON l.OrderId = o.OrderId
    LEFT JOIN Product p ON p.ProductId = l.ProductId
    WHERE o.PatientId = patientId
    ORDER BY o.DispatchDate DESC, o.OrderNumber, p.ProductDescription;
END$$

-- The patient's next dispatch date from today (NULL when none).
CREATE OR REPLACE PROCEDURE PatientOrderSearchNextDelivery(IN patientId CHAR(36))
BEGIN
    SELECT MIN(o.DispatchDate) AS NextDeliveryDate
    FROM [Order] o
    WHERE o.PatientId = patientId AND o.DispatchDate >= CURDATE();
END$$

-- Inserts (no id) or updates an order request line; an unknown id gives RecordNotFound (90001).
CREATE OR REPLACE PROCEDURE PatientOrderCreateSave(IN PatientCreateOrderId CHAR(36), IN OrderCrmReference VARCHAR(100),
    IN PatientId CHAR(36), IN ProductId CHAR(36), IN DeliveryDate DATETIME, IN DeliveryNameAddressId CHAR(36),
    IN DeliveryNameAddress TEXT, IN ProductDescription TEXT, IN Quantity INT, IN UserId CHAR(36),
    IN OrderGroupId VARCHAR(100))
BEGIN
    DECLARE id CHAR(36) DEFAULT COALESCE(PatientCreateOrderId, UUID());
    IF PatientCreateOrderId IS NULL THEN
        INSERT INTO PatientCreateOrder (PatientCreateOrderId, PatientId, OrderGroupId, OrderCrmReference, ProductId,
                                        ProductDescription, DeliveryDate, DeliveryNameAddressId, DeliveryNameAddress,
                                        Quantity, CreatedBy, ModifiedBy, DateCreated, DateModified)
        VALUES (id, PatientId, OrderGroupId, OrderCrmReference, ProductId, ProductDescription, DeliveryDate,
                DeliveryNameAddressId, DeliveryNameAddress, IFNULL(Quantity, 0), UserId, UserId, NOW(), NOW());
        SELECT 10000 AS ResponseCode, id AS PatientCreateOrderId;
    ELSEIF NOT EXISTS (SELECT 1 FROM PatientCreateOrder c WHERE c.PatientCreateOrderId = id) THEN
        SELECT 90001 AS ResponseCode, NULL AS PatientCreateOrderId;
    ELSE
        UPDATE PatientCreateOrder c SET c.OrderGroupId = OrderGroupId, c.OrderCrmReference = OrderCrmReference,
            c.ProductId = ProductId, c.ProductDescription = ProductDescription, c.DeliveryDate = DeliveryDate,
            c.DeliveryNameAddressId = DeliveryNameAddressId, c.DeliveryNameAddress = DeliveryNameAddress,
            c.Quantity = IFNULL(Quantity, 0), c.ModifiedBy = UserId, c.DateModified = NOW()
        WHERE c.PatientCreateOrderId = id;
        SELECT 10000 AS ResponseCode, id AS PatientCreateOrderId;
    END IF;
END$$

-- A patient's order requests, newest request first; SubmittedMinDate is when the request (group) was
-- first submitted, the HCP is who submitted the line.
CREATE OR REPLACE PROCEDURE PatientCreateOrderGet(IN patientId CHAR(36))
BEGIN
    SELECT ROW_NUMBER() OVER (ORDER BY x.SubmittedMinDate DESC, x.OrderGroupId, x.PatientCreateOrderAutoNumber) AS RowNumber, x.*
    FROM (SELECT c.PatientCreateOrderId, c.PatientCreateOrderAutoNumber, c.PatientId, c.DeliveryDate, c.DeliveryNameAddress, c.ProductId,
                 c.ProductDescription, c.Quantity, c.DateCreated,
                 MIN(c.DateCreated) OVER (PARTITION BY COALESCE(c.OrderGroupId, c.PatientCreateOrderId)) AS SubmittedMinDate,
                 DATE_FORMAT(MIN(c.DateCreated) OVER (PARTITION BY COALESCE(c.OrderGroupId, c.PatientCreateOrderId)),
                             '%d/%m/%Y %H:%i') AS SubmittedDate,
                 c.OrderStatus, c.OrderGroupId, c.H2HApprovedQuantity, u.FirstName AS HCPFirstName,
                 u.LastName AS HCPLastName
          FROM PatientCreateOrder c
          LEFT JOIN [User] u ON u.UserId = c.CreatedBy
          WHERE c.PatientId = patientId) x
    ORDER BY RowNumber;
END$$

-- Holidays from today on, which a requested delivery date must avoid.
CREATE OR REPLACE PROCEDURE CheckHolidayForCreateOrder()
BEGIN
    SELECT DISTINCT CAST(h.HolidayDate AS DATETIME) AS HolidayDate
    FROM RegionalHoliday h
    WHERE h.IsDeleted = FALSE AND h.HolidayDate >= CURDATE()
    ORDER BY HolidayDate;
END$$

DELIMITER ;
